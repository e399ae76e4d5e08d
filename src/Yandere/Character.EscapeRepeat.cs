/*
 * Runs a character's flight after it sees a killing or finds a body, as two coroutines that follow
 * the same steps. murderNo and deadNo hold the murderer's and the victim's character indices, and
 * a negative value means unknown. The character stops, shows a warning mark and a surprised
 * animation facing that person, stares for a random number of frames, cries out, then computes an
 * escape position and path. Every half second it looks up the nearest character and may walk over
 * to warn a type 0 character, report to type 1 to 5 or 45, or tell a teacher about the body. It
 * ends by setting state to 0 and newGoalTanomu to true.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Advertisements;

namespace Yandere{

public partial class Character : MonoBehaviour {
	/// <summary>
	/// If both indices are negative, only a log line is written, and the main loop's condition
	/// fails at once, so the coroutine goes straight to its reset.
	/// </summary>
	IEnumerator stateEscape(){
		isCrouch = false;
		stackPoint = 0;

		if( this.murderNo<0 && this.deadNo<0 ){
			Debug.Log( "stateEscape error" );
		}
		// isGoal stays true through the reaction phase and is cleared only after the escape path
		// is computed.
		isGoal = true;
		this.anim.SetBool("SitDown", false);
		this.anim.SetBool("SitDown2", false);
		this.anim.SetFloat("speed", 0.0f);

		this.personalSpace();
		if( this.murderNo>=0 ){ StartCoroutine( EmotionMarkMoving("Warn", this.murderNo) ); }
		else if( this.deadNo>=0 ){ StartCoroutine( EmotionMarkMoving("Warn", this.deadNo) ); }
		this.anim.SetTrigger("Surprised");
		if( murderNo>=0 ){
			// Waits one frame at a time while the Surprised animation plays, turning each frame to
			// face the murderer if one is known, otherwise the body.
			while( isAnime("Surprised") ){ LookAtNow(murderNo); yield return null; }
		}
		if( murderNo<0 && deadNo>=0 ){
			while( isAnime("Surprised") ){ LookAtNow(deadNo); yield return null; }
		}

		// The integer Random.Range excludes its upper bound, so the extra stare lasts 20 to 79
		// frames.
		int time = Random.Range(20,80);
		if( this.murderNo>=0 ){
			for( int i=0; i<time; i++ ){ LookAtNow(murderNo); yield return null; }
		}
		if( murderNo<0 && deadNo>=0 ){
			for( int i=0; i<time; i++ ){ LookAtNow(deadNo); yield return null; }
		}

		if( Main.English ){
			showTalkText("哦，我的天啊");
		}else{
			if( this.sex==0 ){
				showTalkText("いやあああ");
			}else{
				showTalkText("うわああああ");
			}
		}

		this.goal = null;
		// Type 0 gets its target from getEscapeGoalPos. Every other type uses getEscapePos with
		// 4.0f.
		if( this.type!=0 ){
			this.getEscapePos(4.0f);
		}else if( this.type==0 ){
			this.getEscapeGoalPos();
		}

		this.calcPath();
		isGoal = isGoal2 = false;

		// The loop runs until the escape or character goal is reached, or until both murderNo and
		// deadNo are negative.
		while( !this.isGoal && !this.isGoal2 && (this.murderNo>=0 || this.deadNo>=0) ){
			// -1 means no character was found, and both branches below check for it.
			int no2 = this.GetNearest();
			if( no2!=-1 ){
				// Acts only when the murderer is known, the nearest character is not the murderer,
				// and that character has no murderer of its own.
				if( this.murderNo>=0 && no2!=this.murderNo && Main.chcc[no2].murderNo<0 ){
					this.goal = Main.ch[no2];
					this.calcPath();
					isGoal = isGoal2 = false;
					// The wait also ends if murderNo turns negative during the walk, and the check
					// below skips the talk in that case.
					while( !this.isGoal && !this.isGoal2 && this.murderNo>=0 ){ yield return null; }
					if( this.murderNo>=0 ){
						this.personalSpace();
						this.LookAtNow( no2 );
						this.anim.SetTrigger("Surprised");

						if( this.murderNo>=0 && Main.chcc[no2].type==0 && Main.chcc[no2].murderNo<0 ){
							if( Main.English ){
								this.showTalkText("逃离 " + this.getName(this.murderNo) );
								Main.chcc[2].showMessage(this.getName(this.no) + " 告诉 " + this.getName(no2) + " 快逃.");
							}else{
								this.showTalkText( this.getName(this.murderNo) +"から逃げて" );
								Main.chcc[2].showMessage( this.getName(this.no) +"が"+ this.getName(no2) + "に逃げるように伝えた");
							}
							// Giving the target the same murderer and victim indices means the
							// murderNo<0 guard keeps it from being chosen again. newGoal0(1) then
							// sets the target's new goal.
							Main.chcc[no2].murderNo = this.murderNo;
							Main.chcc[no2].deadNo = this.deadNo;
							Main.chcc[no2].newGoal0( 1 );
						}
						else if( this.murderNo>=0 && (1<=Main.chcc[no2].type && Main.chcc[no2].type<=5) && Main.chcc[no2].murderNo<0 ){
							Main.chcc[no2].report(this.murderNo, this.deadNo, this.no);
							if( Main.English ){
								this.showTalkText(this.getFname(no2) + "老师！发生大事了!" );
							}else{
								this.showTalkText( this.getFname(no2) +"先生！たいへんです！" );
							}
							// The delay shrinks as Main.speed4 grows. For example, 2 gives 2
							// seconds.
							yield return new WaitForSeconds(4.0f/Main.speed4);
							// murderNo is checked again because it may have changed during the
							// wait.
							if( this.murderNo>=0 ){
								if( Main.English ){
									this.showTalkText(this.getName(this.murderNo) + " 杀了.");
								}else{
									this.showTalkText( this.getName(this.murderNo) + "が殺しました！" );
								}
							}
						}
						else if( this.murderNo>=0 && Main.chcc[no2].type==45 && Main.chcc[no2].murderNo<0 ){
							// A type 45 character receives the report without the spoken call
							// first.
							Main.chcc[no2].report(this.murderNo, this.deadNo, this.no);
							if( this.murderNo>=0 ){
								if( Main.English ){
									this.showTalkText(this.getName(this.murderNo) + " 杀了.");
								}else{
									this.showTalkText( this.getName(this.murderNo) + "が殺しました！" );
								}
							}
						}
					}
				}
			}

			// Body-only case: murderNo must be exactly -1, and the nearest character must pass
			// isTeacher and have no murderer or victim of its own.
			if( no2!=-1 && this.deadNo>=0 && this.murderNo==-1 && isTeacher(Main.chcc[no2].type) && Main.chcc[no2].murderNo<0 && Main.chcc[no2].deadNo<0 ){
				this.goal = Main.ch[no2];
				this.calcPath();
				isGoal = isGoal2 = false;
				// Unlike the murderer branch, this wait ends only when a goal flag is set.
				while( !this.isGoal && !this.isGoal2 ){ yield return null; }
				this.personalSpace();
				this.LookAtNow( no2 );
				this.anim.SetTrigger("Surprised");
				Main.chcc[no2].report(this.murderNo, this.deadNo, this.no);
				// Type 45 hears only the victim's name. Other teachers are called first and, after
				// 2/Main.speed4 seconds, told the name.
				if( Main.chcc[no2].type==45 ){
					if( Main.English ){
						if( this.deadNo>=0 ){ this.showTalkText( this.getName(this.deadNo) + " 被杀了!" ); }
					}else{
						if( this.deadNo>=0 ){ this.showTalkText( this.getName(this.deadNo) + "さんが\n殺されました！" ); }
					}
				}else{
					if( Main.English ){
						if( no2>=0 ){ this.showTalkText( this.getFname(no2) + "老师！出大事了!" ); }
						yield return new WaitForSeconds(2.0f/Main.speed4);
						if( this.deadNo>=0 ){ this.showTalkText( this.getName(this.deadNo) + " 被杀了" ); }
					}else{
						if( no2>=0 ){ this.showTalkText( this.getFname(no2) +"先生！たいへんです！" ); }
						yield return new WaitForSeconds(2.0f/Main.speed4);
						if( this.deadNo>=0 ){ this.showTalkText( this.getName(this.deadNo)  + "さんが\n殺されました！" ); }
					}
				}
			}

			// A walk that ends at the chosen character leaves isGoal or isGoal2 set, so the loop
			// stops at its next check.
			yield return new WaitForSeconds(0.5f);
		}
		// The character finishes facing the murderer if one is still known.
		if( this.murderNo>=0 ){ this.LookAtNow(murderNo); }
		this.state = 0;
		this.newGoalTanomu = true;
	}

	/// <summary>
	/// Uses the same steps and timings as stateEscape, but the no2!=-1 test is folded into the
	/// murderer branch's own condition.
	/// </summary>
	IEnumerator stateEscape2(){
		isCrouch = false;
		stackPoint = 0;

		if( this.murderNo<0 && this.deadNo<0 ){
			Debug.Log( "stateEscape error" );
		}
		isGoal = true;
		this.anim.SetBool("SitDown", false);
		this.anim.SetBool("SitDown2", false);
		this.anim.SetFloat("speed", 0.0f);

		this.personalSpace();
		if( this.murderNo>=0 ){ StartCoroutine( EmotionMarkMoving("Warn", this.murderNo) ); }
		else if( this.deadNo>=0 ){ StartCoroutine( EmotionMarkMoving("Warn", this.deadNo) ); }
		this.anim.SetTrigger("Surprised");
		if( murderNo>=0 ){
			while( isAnime("Surprised") ){ LookAtNow(murderNo); yield return null; }
		}
		if( murderNo<0 && deadNo>=0 ){
			while( isAnime("Surprised") ){ LookAtNow(deadNo); yield return null; }
		}

		// Same 20 to 79 frame stare as the first coroutine.
		int time = Random.Range(20,80);
		if( this.murderNo>=0 ){
			for( int i=0; i<time; i++ ){ LookAtNow(murderNo); yield return null; }
		}
		if( murderNo<0 && deadNo>=0 ){
			for( int i=0; i<time; i++ ){ LookAtNow(deadNo); yield return null; }
		}

		if( Main.English ){
			showTalkText("哦，我的天啊");
		}else{
			if( this.sex==0 ){
				showTalkText("いやあああ");
			}else{
				showTalkText("うわああああ");
			}
		}

		this.goal = null;
		if( this.type!=0 ){
			this.getEscapePos(4.0f);
		}else{
			this.getEscapeGoalPos();
		}

		this.calcPath();
		isGoal = isGoal2 = false;

		while( !this.isGoal && !this.isGoal2 && (this.murderNo>=0 || this.deadNo>=0) ){
			int no2 = this.GetNearest();
			// Needs a found character who is neither the murderer nor already tracking one.
			if( no2!=-1 && this.murderNo>=0 && no2!=this.murderNo && Main.chcc[no2].murderNo<0 ){
				this.goal = Main.ch[no2];
				this.calcPath();
				isGoal = isGoal2 = false;
				while( !this.isGoal && !this.isGoal2 && this.murderNo>=0 ){ yield return null; }
				// Talking is skipped if the murderer index was cleared during the walk.
				if( this.murderNo>=0 ){
					this.personalSpace();
					this.LookAtNow( no2 );
					this.anim.SetTrigger("Surprised");

					if( this.murderNo>=0 && Main.chcc[no2].type==0 && Main.chcc[no2].murderNo<0 ){
						if( Main.English ){
							this.showTalkText("逃离 " + this.getName(this.murderNo) );
							Main.chcc[2].showMessage(this.getName(this.no) + " 告诉 " + this.getName(no2) + " 快逃.");
						}else{
							this.showTalkText( this.getName(this.murderNo) +"から逃げて" );
							Main.chcc[2].showMessage( this.getName(this.no) +"が"+ this.getName(no2) + "に逃げるように伝えた");
						}
						Main.chcc[no2].murderNo = this.murderNo;
						Main.chcc[no2].deadNo = this.deadNo;
						Main.chcc[no2].newGoal0( 1 );
					}
					else if( this.murderNo>=0 && (1<=Main.chcc[no2].type && Main.chcc[no2].type<=5) && Main.chcc[no2].murderNo<0 ){
						Main.chcc[no2].report(this.murderNo, this.deadNo, this.no);
						if( Main.English ){
							this.showTalkText(this.getFname(no2) + "老师！发生大事了!" );
						}else{
							this.showTalkText( this.getFname(no2) +"先生！たいへんです！" );
						}
						// Same speed-scaled 4-second delay before the murderer's name is repeated.
						yield return new WaitForSeconds(4.0f/Main.speed4);
						if( this.murderNo>=0 ){
							if( Main.English ){
								this.showTalkText(this.getName(this.murderNo) + " 被杀了.");
							}else{
								this.showTalkText( this.getName(this.murderNo) + "が殺しました！" );
							}
						}
					}
					else if( this.murderNo>=0 && Main.chcc[no2].type==45 && Main.chcc[no2].murderNo<0 ){
						Main.chcc[no2].report(this.murderNo, this.deadNo, this.no);
						if( this.murderNo>=0 ){
							if( Main.English ){
								this.showTalkText(this.getName(this.murderNo) + " 杀了.");
							}else{
								this.showTalkText( this.getName(this.murderNo) + "が殺しました！" );
							}
						}
					}
				}
			}

			// Reached even after the murderer branch, but only when murderNo is exactly -1.
			if( no2!=-1 && this.deadNo>=0 && this.murderNo==-1 && isTeacher(Main.chcc[no2].type) && Main.chcc[no2].murderNo<0 && Main.chcc[no2].deadNo<0 ){
				this.goal = Main.ch[no2];
				this.calcPath();
				isGoal = isGoal2 = false;
				while( !this.isGoal && !this.isGoal2 ){ yield return null; }
				this.personalSpace();
				this.LookAtNow( no2 );
				this.anim.SetTrigger("Surprised");
				// The report is made before any line is spoken, for every teacher type.
				Main.chcc[no2].report(this.murderNo, this.deadNo, this.no);
				if( Main.chcc[no2].type==45 ){
					if( Main.English ){
						if( this.deadNo>=0 ){ this.showTalkText( this.getName(this.deadNo) + " 被杀了!" ); }
					}else{
						if( this.deadNo>=0 ){ this.showTalkText( this.getName(this.deadNo) + "さんが\n殺されました！" ); }
					}
				}else{
					if( Main.English ){
						if( no2>=0 ){ this.showTalkText( this.getFname(no2) + "老师！出大事了!" ); }
						yield return new WaitForSeconds(2.0f/Main.speed4);
						if( this.deadNo>=0 ){ this.showTalkText( this.getName(this.deadNo) + " 被杀了" ); }
					}else{
						if( no2>=0 ){ this.showTalkText( this.getFname(no2) +"先生！たいへんです！" ); }
						yield return new WaitForSeconds(2.0f/Main.speed4);
						if( this.deadNo>=0 ){ this.showTalkText( this.getName(this.deadNo)  + "さんが\n殺されました！" ); }
					}
				}
			}

			// If nobody matched, the character keeps going toward its escape position and checks
			// again after half a second.
			yield return new WaitForSeconds(0.5f);
		}
		if( this.murderNo>=0 ){ this.LookAtNow(murderNo); }
		// Resets state to 0 and sets newGoalTanomu on every exit, including the case where both
		// indices were negative.
		this.state = 0;
		this.newGoalTanomu = true;
	}
}
}
