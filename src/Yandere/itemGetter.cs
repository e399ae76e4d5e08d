/*
 * Watches what the character at index 2 overlaps and records one pickup candidate or trigger
 * object at a time on that character. A collider is matched by its exact, case-sensitive name
 * against four lists, checked in order: foods, weapons, items and triggers. A match stores a code
 * in pickupItem: the index i for a food, 100+i for a weapon, 200+i for an item, or -1 with
 * triggerItemObj set for a trigger. OnTriggerExit clears these fields again when the matching
 * object leaves.
 */
using UnityEngine;

namespace Yandere {
	public class itemGetter:MonoBehaviour {

		// Use this for initialization
		void Start () {
			timer = 0.2f;
		}

		void FixedUpdate () {
			// timer starts at 0.2 and drops by the physics step each FixedUpdate. Once it reaches
			// zero or below, OnTriggerStay does its work in that step, and the next FixedUpdate
			// resets the timer. With a 0.02-second step, this happens every 10 steps.
			if (timer <= 0) {timer = 0.2f;}
			timer -= Time.deltaTime;
		}

		private float distMin;

		private float timer;

		/// <summary>
		/// A food's pickup code is its index in this list, so "Cola" is 0 and "fish" is 10. "Cake"
		/// and "cake" are separate entries.
		/// </summary>
		string[] foods = new string[]{
			"Cola","water_bottle","Cake","Donuts","Hambuger","HamEgg","IceCream","Milk","Waffle","conserv","fish","Cauldron",
			"Pumpkin","medicine","Tuna","Shark","Onigiri","Cheese","Fries","Tempura","Watermelon",
			"swimRing1","swimRing2","beachBall","Orca","Dolphin","Turtle","ZomOyaji_head",

			"choco","acorn","apple","banana",
			"cake","candy","carrot",
			"cherry","egg","galic",
			"grape","ham","hambuger",
			"icecream","kiwi","lemon",
			"mushroom","onion","orange",
			"pea","pizza","pumpkin",
			"tomato","waffle","watermelon",
			"yam","yogult","Beer"
		};

		/// <summary>
		/// A weapon's pickup code is 100 plus its index in this list, so "Knife" is 102.
		/// </summary>
		string[] weapons = new string[]{
			"Sword","chair","Knife","Axe","Bat","tacticKnife","katana","M4_Rifle","Pistol","Broom","Rock",
			"Neko01","Neko02","lowball","Lighter","Mine","BigMine","TimeBomb","BigTimeBomb","RocketLauncher",
			"trashcan","syringe","Anbumask","shield","cart","notepc",
			"UZI","Ak-47","Shotgun","Revolver","flamegun","Shovel",
			"MagicHat","WaterCan","sball","bball",
			"acustic_guitar","trumpet","tyawan",
			"ThrowingKnife","Mk98",
			"ArmyHat","CapHat","CowboyHat","EarFlapsHat","WinterHat","PoliceCap","snowball","Anbumask2","TeddyBear",
			"Bat2","healthMask","scarf","bow","arrow","feed","Claymore","Cat","Bear","Bunny","deckbrush","HairBand2",
			"Halberd","Flail","Helmet","Racket","toiletPaper","Spraycan","Wand","Cards","Earphone"
		};

		/// <summary>
		/// An item's pickup code is 200 plus its index in this list, so "bag" is 204. "fish" also
		/// appears here, at 233.
		/// </summary>
		string[] items = new string[]{
			"vaulting horse","item","Chair","Ski","bag","wct","toilet02","chair01","chair01_2","bench01_red","loungeChair","arbor_bench","pianoChair","Bench",
			"schoolDesk","bag2","bag3","teapot","0door","0bed","0sofa","Coin","Dollar_bag","Gold_bar","swing","swing2","typingChair",
			"precra","toycraw","toycraw2","toycraw3","tray","drink","fish","bun2","bun","cheese","tomatoe","salad","pickle","chopped_steak","french_fries",
			"tail","HairTicket","HairUndoTicket","BarberChair","wait3","ClothTicket","ClothUndoTicket","FireWorks"
		};

		/// <summary>
		/// These names set triggerItemObj instead of a pickup code.
		/// </summary>
		string[] triggers = new string[]{"gravel","basement","basement2","trashbox2"};

		void OnTriggerStay(Collider other){
			if(Main.ch==null){return;}
			if(Main.chcc[2]==null){return;}

			// Throttled to one physics step every 0.2 seconds, in which every collider is checked.
			if (timer > 0) {return;}

			// Once a candidate is recorded, no other object can replace it until OnTriggerExit
			// resets pickupItem to -1.
			if(Main.chcc [2].pickupItem != -1){return;}
			if(Main.chcc [2].holdItem == other.gameObject){return;}
			if(Main.chcc [2].holdItem2 == other.gameObject){return;}

			string nn = other.name;

			for (int i = 0; i < foods.Length; i++) {

				if(Main.chcc [2].holdItem == other.gameObject){continue;}
				if(Main.chcc [2].holdItem2 == other.gameObject){continue;}

				if(nn==foods[i]){
					// A food tagged "Toy" is skipped here but can still match a later list by
					// name. For example, a Toy-tagged "fish" falls through to the items list and
					// gets code 233 instead of 10.
					if(other.tag=="Toy"){continue;}
					Main.chcc [2].triggerItemObj = null;
					Main.chcc [2].pickupItem = i;
					Main.chcc [2].pickupItemObj = other.gameObject;
					Main.chcc [2].pickupBuy = null;
					if(other.gameObject.name=="medicine"){
						if(Main.chcc [2].pickupMed==null){
							Main.chcc [2].pickupMed = other.gameObject.GetComponent<Medicine>();
						}
					}
					return;
				}
			}

			for (int i = 0; i < weapons.Length; i++) {

				if(Main.chcc [2].holdItem == other.gameObject){continue;}
				if(Main.chcc [2].holdItem2 == other.gameObject){continue;}

				if(nn==weapons[i]){
					// Weapons that are part of the character at index 2's own hierarchy are
					// ignored.
					if (other.transform.root.gameObject==Main.ch[2]){continue;}
					if(other.tag=="Toy"){continue;}
					Main.chcc [2].triggerItemObj = null;
					Main.chcc [2].pickupItem = 100+i;
					Main.chcc [2].pickupItemObj = other.gameObject;
					Main.chcc [2].pickupMed = null;
					Main.chcc [2].pickupBuy = null;
					return;
				}
			}

			for (int i = 0; i < items.Length; i++) {

				if(Main.chcc [2].holdItem == other.gameObject){continue;}
				if(Main.chcc [2].holdItem2 == other.gameObject){continue;}

				if(nn==items[i]){
					Main.chcc [2].triggerItemObj = null;
					Main.chcc [2].pickupItem = 200+i;
					Main.chcc [2].pickupItemObj = other.gameObject;
					Main.chcc [2].pickupMed = null;
					Main.chcc [2].pickupBuy = null;

					// The item named "item" also caches its buy component, and "Chair" caches its
					// chair component. pickupChair is never cleared on this path.
					if(other.gameObject.name=="item"){
						if(Main.chcc [2].pickupBuy==null){
							Main.chcc [2].pickupBuy = other.gameObject.GetComponent<buy>();
						}
					}else if(other.gameObject.name=="Chair"){
						if(Main.chcc[2].pickupChair==null){
							Main.chcc [2].pickupChair = other.gameObject.GetComponent<chair>();
						}
					}
					return;
				}
			}

			for (int i = 0; i < triggers.Length; i++) {
				if(nn==triggers[i]){
					Main.chcc [2].triggerItemObj = other.gameObject;
					// A trigger and a pickup candidate exclude each other. Because pickupItem
					// stays -1, a later food, weapon or item match still overwrites triggerItemObj
					// with null.
					Main.chcc [2].pickupItem = -1;
					Main.chcc [2].pickupItemObj = null;
					Main.chcc [2].pickupMed = null;
					Main.chcc [2].pickupBuy = null;

					if(other.gameObject.name=="gravel"){
						if(Main.chcc [2].sunaObj==null){
							Main.chcc [2].sunaObj = other.gameObject.GetComponent<suna>();
						}
					}
					
					return;
				}
			}
		}

		/// <summary>
		/// Exits are not throttled. For foods, weapons and items, fields are cleared only when
		/// pickupItem equals the leaving object's own code, so an unrelated object leaving leaves
		/// the candidate in place.
		/// </summary>
		void OnTriggerExit(Collider other){
			if(Main.ch==null){return;}
			if(Main.chcc[2]==null){return;}

			for (int i = 0; i < foods.Length; i++) {
				if(other.name==foods[i]){
					if(Main.chcc [2].pickupItem == i){
						// The food branch clears fewer fields than the other branches and leaves
						// pickupBuy, pickupChair, sunaObj and triggerItemObj as they were.
						Main.chcc [2].pickupItem = -1;
						Main.chcc [2].pickupItemObj = null;
						Main.chcc [2].pickupMed = null;
						return;
					}
				}
			}
			
			for (int i = 0; i < weapons.Length; i++) {
				if(other.name==weapons[i]){
					if(Main.chcc [2].pickupItem ==100+ i){
						Main.chcc [2].pickupItem = -1;
						Main.chcc [2].pickupItemObj = null;
						Main.chcc [2].pickupMed = null;
						Main.chcc [2].pickupBuy = null;
						Main.chcc [2].pickupChair = null;
						Main.chcc [2].sunaObj=null;

						Main.chcc [2].triggerItemObj = null;
						return;
					}
				}
			}
			
			for (int i = 0; i < items.Length; i++) {
				if(other.name==items[i]){
					if(Main.chcc [2].pickupItem == 200+i){
						Main.chcc [2].pickupItem = -1;
						Main.chcc [2].pickupItemObj = null;
						Main.chcc [2].pickupMed = null;
						Main.chcc [2].pickupBuy = null;
						Main.chcc [2].pickupChair = null;
						Main.chcc [2].sunaObj=null;

						Main.chcc [2].triggerItemObj = null;
						return;
					}
				}
			}

			for (int i = 0; i < triggers.Length; i++) {
				// A trigger leaving clears every field, with no check of which object was
				// recorded.
				if(other.name==triggers[i]){
					Main.chcc [2].pickupItem = -1;
					Main.chcc [2].pickupItemObj = null;
					Main.chcc [2].pickupMed = null;
					Main.chcc [2].pickupBuy = null;
					Main.chcc [2].pickupChair = null;
					Main.chcc [2].sunaObj=null;
					
					Main.chcc [2].triggerItemObj = null;
					return;
				}
			}
		}
	}
}
