/*
 * Each character action here is a hand-written IEnumerator state machine run as a Unity coroutine.
 * Each MoveNext reads its saved step and first sets the step to -1, so a throw or a path that
 * stores no new step leaves the iterator ended. It then does one frame's or one wait's work and
 * stores the next step before returning true. The value left in the current field is what Unity
 * waits on: null for one frame, or a WaitForSeconds. The iterators share state through their owner
 * Character and the static Main.chcc and Main.ch lists, and cover an icon bounce, a bat swing, a
 * throw and a serve, a jump, a greeting, sand shovelling, a bath wait and a box vault.
 */
namespace Yandere
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Diagnostics;
	using UnityEngine;
	using UnityEngine.UI;
	using Debug = UnityEngine.Debug;

	public partial class Character : MonoBehaviour
	{
		private sealed partial class dz : IEnumerator<object>, IEnumerator, IDisposable
		{
			/// <summary>
			/// Bounces the icon for the requested name. Step 0 sets up, steps 1 and 2 resume the
			/// rise and fall frame loops, and step 3 runs after the closing five-second wait.
			/// </summary>
			public bool MoveNext()
			{
				uint step = (uint)this.arf;
				this.arf = -1;
				switch (step)
				{
				case 0u:
					// Characters of type 50 or more get no icon. A missing image of any of the
					// three ends the iterator before anything is hidden.
					if (this.arc.type >= 50)
					{
						break;
					}
					if (this.arc.SmileImage == null)
					{
						break;
					}
					if (this.arc.NamidaImage == null)
					{
						break;
					}
					if (this.arc.WarnImage == null)
					{
						break;
					}
					// Asking for the icon already showing does not restart it, so the bounce
					// already running keeps going.
					if (this.name == "Smile" && this.arc.SmileImage.enabled)
					{
						break;
					}
					if (this.name == "Namida" && this.arc.NamidaImage.enabled)
					{
						break;
					}
					if (this.name == "Warn" && this.arc.WarnImage.enabled)
					{
						break;
					}
					// Only one icon shows at a time, so all three are hidden before one is
					// enabled. Any name other than Smile or Namida falls to the Warn branch.
					this.arc.SmileImage.enabled = false;
					this.arc.NamidaImage.enabled = false;
					this.arc.WarnImage.enabled = false;
					if (this.name == "Smile")
					{
						this.arc.SmileImage.enabled = true;
						this.aqw = this.arc.SmileImage.transform;
					}
					else if (this.name == "Namida")
					{
						this.arc.NamidaImage.enabled = true;
						this.aqw = this.arc.NamidaImage.transform;
					}
					else
					{
						this.arc.WarnImage.enabled = true;
						this.aqw = this.arc.WarnImage.transform;
					}
					// aqx is the rest position that both rise and fall start from or return to.
					// aqy is the frame count of each half bounce, and aqz counts finished bounces.
					this.aqx = this.aqw.localPosition;
					this.aqy = 10f;
					this.aqz = 0;
					return this.NextBounce();
				case 1u:
					// The counter advances before Rise checks it, so a rise shows frames at ara 0
					// through 9.
					this.ara++;
					return this.Rise();
				case 2u:
					this.arb++;
					return this.Fall();
				case 3u:
					// After the five-second hold, a conversation still marked active is ended.
					if (this.arc.isCommunicate)
					{
						this.arc.stopTaklingEachOther();
					}
					this.arf = -1;
					break;
				default:
					return false;
				}
				return false;
			}

			/// <summary>
			/// Seven bounces run before the icon is cleared. With aqy at 10, each bounce is 10 rise
			/// frames and 10 fall frames, so about 140 frames, followed by the five-second wait.
			/// </summary>
			private bool NextBounce()
			{
				if (this.aqz < 7)
				{
					this.ara = 0;
					return this.Rise();
				}
				this.arc.SmileImage.enabled = false;
				this.arc.NamidaImage.enabled = false;
				this.arc.WarnImage.enabled = false;
				// A Warn icon leaves the face as it is, while the other two restore the normal
				// face.
				if (this.name != "Warn")
				{
					this.arc.NormalFace();
				}
				// The icon is already hidden during this wait, and step 3 runs once it ends.
				this.ard = new WaitForSeconds(5f);
				if (!this.are)
				{
					this.arf = 3;
				}
				return true;
			}

			/// <summary>
			/// One rise frame: at ara 5 the fraction is 5/10 = 0.5, halfway along the Slerp from
			/// the rest position to two units above it. A destroyed icon transform ends the
			/// iterator at once.
			/// </summary>
			private bool Rise()
			{
				if ((float)this.ara < this.aqy)
				{
					if (this.aqw == null)
					{
						return false;
					}
					this.aqw.localPosition = Vector3.Slerp(this.aqx, this.aqx + Vector3.up * 2f, (float)this.ara / this.aqy);
					this.ard = null;
					if (!this.are)
					{
						this.arf = 1;
					}
					return true;
				}
				// Reaching aqy hands over to the fall in the same call, so the top position is
				// shown as the fall's first frame, at arb 0.
				this.arb = 0;
				return this.Fall();
			}

			private bool Fall()
			{
				if ((float)this.arb < this.aqy)
				{
					if (this.aqw == null)
					{
						return false;
					}
					// Mirrors Rise, moving from two units up back to the rest position.
					this.aqw.localPosition = Vector3.Slerp(this.aqx + Vector3.up * 2f, this.aqx, (float)this.arb / this.aqy);
					this.ard = null;
					if (!this.are)
					{
						this.arf = 2;
					}
					return true;
				}
				if (this.aqw == null)
				{
					return false;
				}
				// The last fall frame stops at fraction 0.9, so the icon is snapped exactly to
				// rest before the bounce is counted.
				this.aqw.localPosition = this.aqx;
				this.aqz++;
				return this.NextBounce();
			}

			/// <summary>
			/// Returns ard, which is null between frames or the five-second WaitForSeconds.
			/// </summary>
			object IEnumerator<object>.Current
			{
				[DebuggerHidden]
				get
				{
					return this.ard;
				}
			}

			object IEnumerator.Current
			{
				[DebuggerHidden]
				get
				{
					return this.ard;
				}
			}

			/// <summary>
			/// Setting are stops MoveNext from storing any later step, and arf at -1 makes the next
			/// MoveNext return false.
			/// </summary>
			[DebuggerHidden]
			public void Dispose()
			{
				this.are = true;
				this.arf = -1;
			}

			/// <summary>
			/// Reset is not supported, so running the bounce again needs a new instance.
			/// </summary>
			[DebuggerHidden]
			public void Reset()
			{
				throw new NotSupportedException();
			}
		}

		// The bat swing, the throw of the held ball, the serve of a new tennis ball, the sand shovel and the box vault:
		// their bodies are the iterators ea, eb, ec, ef and eh below (what started them on the player's action is lost;
		// they are reached by name, as a message reaches them).
		IEnumerator batSwing() { return new ea { owner = this }; }
		/// <summary>
		/// The delay becomes a WaitForSeconds before the release.
		/// </summary>
		IEnumerator throwBall(float delay) { return new eb { owner = this, delay = delay }; }
		IEnumerator serveBall(float delay) { return new ec { owner = this, delay = delay }; }
		IEnumerator shovelSand() { return new ef { owner = this }; }
		IEnumerator vaultBox() { return new eh { owner = this }; }

		private sealed class ea : IEnumerator<object>, IEnumerator, IDisposable
		{
			/// <summary>
			/// swingTime holds the seconds left in the swing, counting down from 1.3 by
			/// Time.deltaTime.
			/// </summary>
			internal float swingTime;

			internal Character owner;

			internal object current;

			internal bool disposed;

			/// <summary>
			/// state is 0 before the first MoveNext, -1 while a step runs or after the end, and 1
			/// for each later swing frame.
			/// </summary>
			internal int state;

			[DebuggerHidden]
			public ea()
			{

			}

			public bool MoveNext()
			{
				uint step = (uint)this.state;
				this.state = -1;
				switch (step)
				{
				case 0u:
					this.owner.main.stateBaseBall = 2;
					this.swingTime = 1.3f;
					// The bat starts at yaw 180, the same angle it is returned to when the swing
					// ends.
					this.owner.main.bat0.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
					break;
				case 1u:
					break;
				default:
					return false;
				}
				// Once the time is spent, the bat snaps back to yaw 180 and the iterator ends.
				if (this.swingTime <= 0f)
				{
					this.owner.main.bat0.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
					this.state = -1;
					return false;
				}
				// 138.46155 is 180 / 1.3, so the yaw falls from 180 at the start to 0 as swingTime
				// runs out; at swingTime 0.65 the bat is at 90. Counting down by deltaTime keeps
				// the swing at 1.3 seconds at any frame rate.
				this.owner.main.bat0.transform.localRotation = Quaternion.Euler(0f, this.swingTime * 138.46155f, 0f);
				this.swingTime -= Time.deltaTime;
				this.current = null;
				if (!this.disposed)
				{
					this.state = 1;
				}
				return true;
			}

			object IEnumerator<object>.Current
			{
				[DebuggerHidden]
				get
				{
					return this.current;
				}
			}

			object IEnumerator.Current
			{
				[DebuggerHidden]
				get
				{
					return this.current;
				}
			}

			[DebuggerHidden]
			public void Dispose()
			{
				this.disposed = true;
				this.state = -1;
			}

			[DebuggerHidden]
			public void Reset()
			{
				throw new NotSupportedException();
			}
		}

		private sealed class eb : IEnumerator<object>, IEnumerator, IDisposable
		{
			internal float delay;

			/// <summary>
			/// item keeps the thrown object after the owner's holdItem is cleared.
			/// </summary>
			internal GameObject item;

			internal Rigidbody body;

			internal Character owner;

			internal object current;

			internal bool disposed;

			internal int state;

			[DebuggerHidden]
			public eb()
			{
			}

			public bool MoveNext()
			{
				uint step = (uint)this.state;
				this.state = -1;
				switch (step)
				{
				case 0u:
					// The release waits for the caller's delay.
					this.current = new WaitForSeconds(this.delay);
					if (!this.disposed)
					{
						this.state = 1;
					}
					return true;
				case 1u:
					// If nothing is held when the delay ends, the throw does nothing and ends.
					if (!(this.owner.holdItem == null))
					{
						this.owner.playSound(this.owner.main.se27);
						this.item = this.owner.holdItem;
						// Detaching from the parent lets the item move in world space instead of
						// following the character.
						this.item.transform.parent = null;
						this.body = this.item.GetComponent<Rigidbody>();
						if (this.body != null)
						{
							// The body becomes non-kinematic without gravity, so it travels along
							// the set velocity without dropping. Only the first collider found, in
							// the order sphere, box, capsule, is made solid.
							this.body.useGravity = false;
							this.body.isKinematic = false;
							if (this.item.GetComponent<SphereCollider>())
							{
								this.item.GetComponent<SphereCollider>().isTrigger = false;
							}
							else if (this.item.GetComponent<BoxCollider>())
							{
								this.item.GetComponent<BoxCollider>().isTrigger = false;
							}
							else if (this.item.GetComponent<CapsuleCollider>())
							{
								this.item.GetComponent<CapsuleCollider>().isTrigger = false;
							}
							float power = 1f;
							// The item must carry a ball2 component. Its owner is set to the
							// thrower's no and its timer is set by the item's name; any other name
							// keeps the component's own timer.
							ball2 component = this.item.GetComponent<ball2>();
							component.owner = this.owner.no;
							if (this.owner.holdItem.name == "sball")
							{
								component.timer = 4f;
							}
							else if (this.owner.holdItem.name == "vball")
							{
								component.timer = 3f;
							}
							else if (this.owner.holdItem.name == "bball")
							{
								// A bball goes at half power: 10 * 0.5 = 5 units per second.
								power = 0.5f;
								component.timer = 3f;
							}
							// A negative dot product means the character faces away from the
							// camera, so the item goes straight ahead. Otherwise it heads from one
							// unit above the character's position toward gunTarget.
							float facing = Vector3.Dot(this.owner.transform.forward, this.owner.cameraTransform.forward);
							if (facing < 0f)
							{
								this.body.velocity = this.owner.transform.forward * 10f * power;
							}
							else
							{
								this.body.velocity = (this.owner.gunTarget.position - (this.owner.transform.position + Vector3.up)).normalized * 10f * power;
							}
						}
						// The hand is cleared whether or not the item had a Rigidbody.
						this.owner.AimWeaponOff();
						this.owner.isItemHave = -1;
						this.owner.holdItem = null;
					}
					this.state = -1;
					break;
				default:
					return false;
				}
				return false;
			}

			object IEnumerator<object>.Current
			{
				[DebuggerHidden]
				get
				{
					return this.current;
				}
			}

			object IEnumerator.Current
			{
				[DebuggerHidden]
				get
				{
					return this.current;
				}
			}

			[DebuggerHidden]
			public void Dispose()
			{
				this.disposed = true;
				this.state = -1;
			}

			[DebuggerHidden]
			public void Reset()
			{
				throw new NotSupportedException();
			}
		}

		private sealed class ec : IEnumerator<object>, IEnumerator, IDisposable
		{
			internal float delay;

			internal GameObject ball;

			internal float power;

			internal Rigidbody body;

			internal Character owner;

			internal object current;

			internal bool disposed;

			internal int state;

			[DebuggerHidden]
			public ec()
			{
			}

			public bool MoveNext()
			{
				uint step = (uint)this.state;
				this.state = -1;
				switch (step)
				{
				case 0u:
					this.current = new WaitForSeconds(this.delay);
					if (!this.disposed)
					{
						this.state = 1;
					}
					return true;
				case 1u:
					// Only a character holding something serves. The held item stays, and a fresh
					// tball is spawned one unit above the character.
					if (!(this.owner.holdItem == null))
					{
						this.owner.playSound(this.owner.main.se27);
						this.ball = UnityEngine.Object.Instantiate<GameObject>((GameObject)Resources.Load("tball"));
						// Unity appends "(Clone)" to instantiated names, so stripping it leaves
						// the plain resource name.
						this.ball.name = this.ball.name.Replace("(Clone)", string.Empty);
						this.ball.transform.position = this.owner.transform.position + Vector3.up;
						// One frame passes between spawning the ball and setting its velocity in
						// step 2.
						this.current = null;
						if (!this.disposed)
						{
							this.state = 2;
						}
						return true;
					}
					break;
				case 2u:
					// Served balls always use full power and a 3 second ball2 timer. Their
					// direction follows the same camera-facing rule as a throw.
					this.power = 1f;
					this.body = this.ball.GetComponent<Rigidbody>();
					if (this.body != null)
					{
						this.body.useGravity = false;
						this.body.isKinematic = false;
						if (this.ball.GetComponent<SphereCollider>())
						{
							this.ball.GetComponent<SphereCollider>().isTrigger = false;
						}
						else if (this.ball.GetComponent<BoxCollider>())
						{
							this.ball.GetComponent<BoxCollider>().isTrigger = false;
						}
						else if (this.ball.GetComponent<CapsuleCollider>())
						{
							this.ball.GetComponent<CapsuleCollider>().isTrigger = false;
						}
						ball2 component = this.ball.GetComponent<ball2>();
						component.owner = this.owner.no;
						component.timer = 3f;
						float facing = Vector3.Dot(this.owner.transform.forward, this.owner.cameraTransform.forward);
						if (facing < 0f)
						{
							this.body.velocity = this.owner.transform.forward * 10f * this.power;
						}
						else
						{
							this.body.velocity = (this.owner.gunTarget.position - (this.owner.transform.position + Vector3.up)).normalized * 10f * this.power;
						}
					}
					this.state = -1;
					break;
				default:
					return false;
				}
				return false;
			}

			object IEnumerator<object>.Current
			{
				[DebuggerHidden]
				get
				{
					return this.current;
				}
			}

			object IEnumerator.Current
			{
				[DebuggerHidden]
				get
				{
					return this.current;
				}
			}

			[DebuggerHidden]
			public void Dispose()
			{
				this.disposed = true;
				this.state = -1;
			}

			[DebuggerHidden]
			public void Reset()
			{
				throw new NotSupportedException();
			}
		}

		private sealed class ed : IEnumerator<object>, IEnumerator, IDisposable
		{
			/// <summary>
			/// no2 indexes Main.chcc and Main.ch for the character that jumps; the owner supplies
			/// only the speed.
			/// </summary>
			internal int no2;

			internal float speed;

			internal Vector3 direction;

			/// <summary>
			/// upStep counts rising frames, 30 in all, and downStep counts falling frames, at most
			/// 20.
			/// </summary>
			internal int upStep;

			internal int downStep;

			internal Character owner;

			internal object current;

			internal bool disposed;

			internal int state;

			[DebuggerHidden]
			public ed()
			{
			}

			public bool MoveNext()
			{
				uint step = (uint)this.state;
				this.state = -1;
				switch (step)
				{
				case 0u:
					// The jump goes ahead only if the character's cc is set, isJump2 is raised and
					// isJump is not. Otherwise isJump2 is cleared and the iterator ends.
					if (!Main.chcc[this.no2].cc || !Main.chcc[this.no2].isJump2 || Main.chcc[this.no2].isJump)
					{
						Main.chcc[this.no2].isJump2 = false;
						return false;
					}
					// Speed and facing are captured once, so turning during the 0.3 second wind-up
					// or the jump does not steer it.
					this.speed = this.owner.speed;
					this.direction = Main.ch[this.no2].transform.forward;
					this.current = new WaitForSeconds(0.3f);
					if (!this.disposed)
					{
						this.state = 1;
					}
					return true;
				case 1u:
					this.upStep = 0;
					break;
				case 2u:
					this.upStep++;
					break;
				case 3u:
					break;
				default:
					return false;
				}
				// landed is read only after a falling frame; rising frames never check the ground.
				bool landed = false;
				if (step == 3u)
				{
					landed = Main.chcc[this.no2].cc.isGrounded;
					if (!landed)
					{
						this.downStep++;
					}
				}
				else if (this.upStep < 30)
				{
					// Each rising frame moves forward at 1.5 + speed and up at 5 + speed units per
					// second. With speed 1, that is 2.5 forward and 6 up.
					Main.chcc[this.no2].cc.Move(this.direction * Time.deltaTime * (1.5f + this.speed) + Vector3.up * Time.deltaTime * (5f + this.speed));
					this.current = null;
					if (!this.disposed)
					{
						this.state = 2;
					}
					return true;
				}
				else
				{
					// After the 30th rising frame, the fall starts in the same call.
					this.downStep = 0;
				}
				if (!landed && this.downStep < 20)
				{
					// Falling frames keep the forward speed and sink at 5 units per second. The
					// fall stops on grounding or after 20 frames (downStep 0 through 19),
					// whichever comes first.
					Main.chcc[this.no2].cc.Move(this.direction * Time.deltaTime * (1.5f + this.speed) + Vector3.down * Time.deltaTime * 5f);
					this.current = null;
					if (!this.disposed)
					{
						this.state = 3;
					}
					return true;
				}
				// isJump2 is cleared at the end whether the character landed or the frame limit
				// ran out.
				Main.chcc[this.no2].isJump2 = false;
				this.state = -1;
				return false;
			}

			object IEnumerator<object>.Current
			{
				[DebuggerHidden]
				get
				{
					return this.current;
				}
			}

			object IEnumerator.Current
			{
				[DebuggerHidden]
				get
				{
					return this.current;
				}
			}

			[DebuggerHidden]
			public void Dispose()
			{
				this.disposed = true;
				this.state = -1;
			}

			[DebuggerHidden]
			public void Reset()
			{
				throw new NotSupportedException();
			}
		}

		private sealed class ee : IEnumerator<object>, IEnumerator, IDisposable
		{
			/// <summary>
			/// no2 indexes Main.chcc for the character who gives thanks.
			/// </summary>
			internal int no2;

			/// <summary>
			/// timer holds the seconds left of the look-at phase, starting at 3.
			/// </summary>
			internal float timer;

			internal object current;

			internal bool disposed;

			internal int state;

			[DebuggerHidden]
			public ee()
			{
			}

			public bool MoveNext()
			{
				uint step = (uint)this.state;
				this.state = -1;
				switch (step)
				{
				case 0u:
					// Index 2 never runs the greeting; any other index waits one second first.
					if (this.no2 != 2)
					{
						this.current = new WaitForSeconds(1f);
						if (!this.disposed)
						{
							this.state = 1;
						}
						return true;
					}
					return false;
				case 1u:
					// After that second, the greeting is dropped unless isNoRagDoll is set and the
					// character is not dead, asleep, of type 50 or more, or exiting.
					if (!Main.chcc[this.no2].isNoRagDoll)
					{
						return false;
					}
					if (Main.chcc[this.no2].isDead)
					{
						return false;
					}
					if (Main.chcc[this.no2].sleep)
					{
						return false;
					}
					if (Main.chcc[this.no2].type >= 50)
					{
						return false;
					}
					if (Main.chcc[this.no2].isExit)
					{
						return false;
					}
					// wait stays true through the whole greeting and is cleared only in step 3.
					Main.chcc[this.no2].wait = true;
					// Main.English chooses between the English line and the Japanese one.
					if (Main.English)
					{
						Main.chcc[this.no2].showTalkText("Thank you!");
					}
					else
					{
						Main.chcc[this.no2].showTalkText("ありがとう");
					}
					Main.chcc[this.no2].anim.SetTrigger("Greet2");
					this.timer = 3f;
					break;
				case 2u:
					break;
				case 3u:
					Main.chcc[this.no2].wait = false;
					this.state = -1;
					return false;
				default:
					return false;
				}
				if (this.timer <= 0f)
				{
					this.current = new WaitForSeconds(3f);
					if (!this.disposed)
					{
						this.state = 3;
					}
					return true;
				}
				// For three seconds the character turns toward index 2 every frame. It then holds
				// three more seconds through WaitForSeconds before wait is released.
				Main.chcc[this.no2].LookAtNow(2);
				this.timer -= Time.deltaTime;
				this.current = null;
				if (!this.disposed)
				{
					this.state = 2;
				}
				return true;
			}

			object IEnumerator<object>.Current
			{
				[DebuggerHidden]
				get
				{
					return this.current;
				}
			}

			object IEnumerator.Current
			{
				[DebuggerHidden]
				get
				{
					return this.current;
				}
			}

			[DebuggerHidden]
			public void Dispose()
			{
				this.disposed = true;
				this.state = -1;
			}

			[DebuggerHidden]
			public void Reset()
			{
				throw new NotSupportedException();
			}
		}

		private sealed class ef : IEnumerator<object>, IEnumerator, IDisposable
		{
			/// <summary>
			/// trigger and sand capture the owner's triggerItemObj and sunaObj at the start, so
			/// later changes on the owner do not affect this shovel.
			/// </summary>
			internal GameObject trigger;

			internal suna sand;

			internal Character owner;

			internal object current;

			internal bool disposed;

			internal int state;

			[DebuggerHidden]
			public ef()
			{
				
			}

			public bool MoveNext()
			{
				uint step = (uint)this.state;
				this.state = -1;
				switch (step)
				{
				case 0u:
					// Without both objects, the shovel does nothing.
					if (this.owner.triggerItemObj == null || this.owner.sunaObj == null)
					{
						break;
					}
					this.trigger = this.owner.triggerItemObj;
					this.sand = this.owner.sunaObj;
					// One second passes before the fill or dig is applied.
					this.current = new WaitForSeconds(1f);
					if (!this.disposed)
					{
						this.state = 1;
					}
					return true;
				case 1u:
					// sand.flag marks a full pile. While it is false, each shovel lowers the
					// trigger 0.04 on local z and adds one to count; while it is true, each shovel
					// spawns grains and takes one away.
					if (this.sand.flag)
					{
						for (int i = 0; i < 100; i++)
						{
							// 100 grains are parented to the trigger and placed around its
							// parent's position at height 1. The random offset times 0.8 spreads
							// them up to 1.6 units along x and 0.8 along y and z.
							Vector3 offset = new Vector3(UnityEngine.Random.Range(-2f, 2f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f));
							Vector3 center = this.trigger.transform.parent.transform.position;
							center.y = 1f;
							GameObject grain = UnityEngine.Object.Instantiate<GameObject>((GameObject)Resources.Load("suna"), this.trigger.transform);
							grain.transform.position = center + offset * 0.8f;
						}
						this.sand.count--;
						// Traced from empty: five shovels raise count to 5 and lower z by 0.2 in
						// all. Five more bring count back to 0, which resets z and handles the
						// nearby characters.
						if (this.sand.count <= 0)
						{
							this.trigger.transform.localPosition = new Vector3(this.trigger.transform.localPosition.x, this.trigger.transform.localPosition.y, 0f);
							this.owner.main.AllDestroy2(this.trigger);
							this.sand.count = 0;
							this.sand.flag = false;
							// The loop runs to Main.ch.Count while reading Main.chcc, so chcc
							// needs at least that many entries. Null entries and index 2 are
							// skipped.
							for (int j = 0; j < Main.ch.Count; j++)
							{
								Character character = Main.chcc[j];
								if (!(character == null) && j != 2)
								{
									// Only dead or sleeping characters within 2 units of the
									// trigger's parent are handled, and a sleeping one is first
									// passed to noBloodkill. Each candidate's index and distance
									// is logged.
									if (character.isDead || character.sleep)
									{
										GameObject obj = Main.ch[j];
										float distance = Vector3.Distance(obj.transform.position, this.trigger.transform.parent.transform.position);
										Debug.Log("no=" + j + " d=" + distance);
										if (distance < 2f)
										{
											if (!character.isDead)
											{
												Vector3 forward = Main.ch[j].transform.forward;
												character.noBloodkill(forward, 10f, 0f);
											}
											// Each renderer that is present is disabled and isExit
											// is set. The checks let characters lacking some of
											// these renderers pass.
											if (character.skinRender)
											{
												character.skinRender.enabled = false;
											}
											if (character.myHair)
											{
												character.myHair.enabled = false;
											}
											if (character.myHair2)
											{
												character.myHair2.enabled = false;
											}
											if (character.myHair3)
											{
												character.myHair3.enabled = false;
											}
											if (character.myMegane)
											{
												character.myMegane.enabled = false;
											}
											if (character.armBand)
											{
												character.armBand.enabled = false;
											}
											character.isExit = true;
										}
									}
								}
							}
						}
					}
					else
					{
						this.trigger.transform.localPosition = new Vector3(this.trigger.transform.localPosition.x, this.trigger.transform.localPosition.y, this.trigger.transform.localPosition.z - 0.04f);
						this.sand.count++;
						// Filling caps count at 5 and raises flag at that moment.
						if (this.sand.count >= 5)
						{
							this.sand.count = 5;
							this.sand.flag = true;
						}
					}
					this.state = -1;
					break;
				default:
					return false;
				}
				return false;
			}

			object IEnumerator<object>.Current
			{
				[DebuggerHidden]
				get
				{
					return this.current;
				}
			}

			object IEnumerator.Current
			{
				[DebuggerHidden]
				get
				{
					return this.current;
				}
			}

			[DebuggerHidden]
			public void Dispose()
			{
				this.disposed = true;
				this.state = -1;
			}

			[DebuggerHidden]
			public void Reset()
			{
				throw new NotSupportedException();
			}
		}

		private sealed class eg : IEnumerator<object>, IEnumerator, IDisposable
		{
			/// <summary>
			/// lover indexes Main.chcc for the character restored after the bath.
			/// </summary>
			internal int lover;

			internal Character owner;

			internal object current;

			internal bool disposed;

			internal int state;

			[DebuggerHidden]
			public eg()
			{
				
			}

			public bool MoveNext()
			{
				uint step = (uint)this.state;
				this.state = -1;
				switch (step)
				{
				case 0u:
				case 1u:
					// Steps 0 and 1 share this poll: while Main.chcc[2].isBath is true, the
					// iterator yields null each frame and checks again.
					if (!Main.chcc[2].isBath)
					{
						break;
					}
					this.current = null;
					if (!this.disposed)
					{
						this.state = 1;
					}
					return true;
				default:
					return false;
				}
				// Once the bath flag clears, main.setupHair is called with the hair, colour,
				// megane and cosNo values stored on the lover's own Character. Then the Bath
				// animation is turned off and freeze released.
				if (Main.chcc[this.lover].sex == 1)
				{
					this.owner.main.setupHair(this.lover, Main.chcc[this.lover].hairNo, Main.chcc[this.lover].rev, Main.chcc[this.lover].hairColor, Main.chcc[this.lover].eyeColor, Main.chcc[this.lover].megane, Main.chcc[this.lover].cosNo);
				}
				else
				{
					this.owner.main.setupHair(this.lover, Main.chcc[this.lover].hairNo, Main.chcc[this.lover].rev, Main.chcc[this.lover].hairColor, Main.chcc[this.lover].eyeColor, Main.chcc[this.lover].megane, Main.chcc[this.lover].cosNo);
				}
				Main.chcc[this.lover].anim.SetBool("Bath", false);
				Main.chcc[this.lover].freeze = false;
				this.state = -1;
				return false;
			}

			object IEnumerator<object>.Current
			{
				[DebuggerHidden]
				get
				{
					return this.current;
				}
			}

			object IEnumerator.Current
			{
				[DebuggerHidden]
				get
				{
					return this.current;
				}
			}

			[DebuggerHidden]
			public void Dispose()
			{
				this.disposed = true;
				this.state = -1;
			}

			[DebuggerHidden]
			public void Reset()
			{
				throw new NotSupportedException();
			}
		}

		private sealed class eh : IEnumerator<object>, IEnumerator, IDisposable
		{
			/// <summary>
			/// lift is the upward speed in units per second; it starts at 1.15 and loses 1.3 each
			/// second.
			/// </summary>
			internal float lift;

			/// <summary>
			/// jumpStep counts the 45 frames of the first phase. glideStep then starts at 45 and
			/// runs to at most 55.
			/// </summary>
			internal int jumpStep;

			internal int glideStep;

			internal Character owner;

			internal object current;

			internal bool disposed;

			internal int state;

			[DebuggerHidden]
			public eh()
			{
				
			}

			public bool MoveNext()
			{
				uint step = (uint)this.state;
				this.state = -1;
				switch (step)
				{
				case 0u:
					this.owner.ax = 0f;
					this.owner.ay = 0f;
					this.owner.playSound(this.owner.main.se27);
					// freeze is held for the whole vault and released only at the end.
					this.owner.freeze = true;
					// Rotation is copied before the position is set, so transform.forward is
					// already the item's forward when the character is placed one unit behind it.
					this.owner.transform.rotation = this.owner.pickupItemObj.transform.rotation;
					this.owner.transform.position = this.owner.pickupItemObj.transform.position - this.owner.transform.forward * 1f;
					this.owner.anim.SetTrigger("Tobibako");
					this.lift = 1.15f;
					this.jumpStep = 0;
					break;
				case 1u:
					this.jumpStep++;
					break;
				case 2u:
					this.glideStep++;
					break;
				default:
					return false;
				}
				// Step 2 skips the first phase and resumes the second directly.
				if (step != 2u)
				{
					if (this.jumpStep < 45)
					{
						// At 60 frames a second, each frame takes about 0.0217 from lift, so after
						// 45 frames lift is about 1.15 − 0.975 = 0.175.
						this.lift -= Time.deltaTime * 1.3f;
						this.owner.transform.position += this.owner.transform.forward * Time.deltaTime * 1.5f;
						this.owner.transform.position += this.lift * Vector3.up * Time.deltaTime;
						// Height is never allowed below 0.9.
						if (this.owner.transform.position.y < 0.9f)
						{
							this.owner.transform.position = new Vector3(this.owner.transform.position.x, 0.9f, this.owner.transform.position.z);
						}
						this.current = null;
						if (!this.disposed)
						{
							this.state = 1;
						}
						return true;
					}
					this.glideStep = 45;
				}
				// The second phase moves forward a little faster, at 1.6 units per second. It ends
				// early, without yielding, on the frame the height is clamped at 0.9.
				if (this.glideStep < 55)
				{
					this.lift -= Time.deltaTime * 1.3f;
					this.owner.transform.position += this.owner.transform.forward * Time.deltaTime * 1.6f;
					this.owner.transform.position += this.lift * Vector3.up * Time.deltaTime;
					if (this.owner.transform.position.y < 0.9f)
					{
						this.owner.transform.position = new Vector3(this.owner.transform.position.x, 0.9f, this.owner.transform.position.z);
					}
					else
					{
						this.current = null;
						if (!this.disposed)
						{
							this.state = 2;
						}
						return true;
					}
				}
				// Every way out of the vault releases freeze.
				this.owner.freeze = false;
				this.state = -1;
				return false;
			}

			object IEnumerator<object>.Current
			{
				[DebuggerHidden]
				get
				{
					return this.current;
				}
			}

			object IEnumerator.Current
			{
				[DebuggerHidden]
				get
				{
					return this.current;
				}
			}

			[DebuggerHidden]
			public void Dispose()
			{
				this.disposed = true;
				this.state = -1;
			}

			[DebuggerHidden]
			public void Reset()
			{
				throw new NotSupportedException();
			}
		}

		private sealed partial class ei : IEnumerator<object>, IEnumerator, IDisposable
		{
			internal int no2;

			internal Character atb;

			internal object atc;

			internal bool atd;

			internal int ate;

			[DebuggerHidden]
			public ei()
			{
				
			}
		}
	}
}
