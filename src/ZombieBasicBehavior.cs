/*
 * Runs a timed, random state machine for a spawned child model. Each time a countdown runs out,
 * the current integer state picks its next state from percentage bands of a random roll. Every
 * frame, the state then moves this object forward and cross-fades a named animation on the child.
 * Trigger contacts with colliders tagged "barrier" or "explo" force attack, hit or death states
 * and lower HP. Start must run before Update, because it creates the child whose Animation
 * component Update reads.
 */
using UnityEngine;

[System.Serializable]
public class ZombieBasicBehavior : MonoBehaviour
{
	public int zombieState;
	public int newZombieState;
	public float stateChangerCD;
	public float rndNr;
	public BoxCollider myBoxCollider;
	public GameObject blood;
	public int HP = 3;
	public int HPCD;
	public GameObject Zombie;
	public GameObject[] createThis;

	public virtual void Start () {
		stateChangerCD = 3;
		zombieState = 2;

		// Ceil of Random.value times the array length gives 1..Length, and the decrement below
		// turns it into an index. For example, with 3 prefabs and a value of 0.5, Ceil(1.5) is 2,
		// so the index is 1.
		rndNr = Mathf.Ceil(Random.value*createThis.Length);
		rndNr--;
		Zombie = Instantiate(createThis[(int)rndNr],transform.position,transform.rotation);
		// Parenting the child makes it follow this object's Translate calls.
		Zombie.transform.parent = this.transform;
	}

	public virtual void Update () {
		if(HPCD > 0){
			// HPCD is an int, so truncation lowers it by one each frame. For example, with HPCD of
			// 2 and a frame time of 0.016, 1.984 becomes 1.
			HPCD = (int)(HPCD - Time.deltaTime);
		}

		stateChangerCD-=Time.deltaTime;
		if(stateChangerCD < 0){
			// Schedules the next decision 1.5 to 2.5 seconds ahead; some branches below override
			// this.
			stateChangerCD  =  (1.5f)+Random.value;
			if(zombieState == 0){
				// For state 0, a roll under 20 stays idle, 20 to 30 shambles, above 30 up to 60
				// walks, and above 60 runs.
				rndNr = (Random.value * 100);
				if(rndNr < 20){
					newZombieState = 0;
				}
				if(rndNr >=20 && rndNr <=30){
					newZombieState = 1;
				}
				if(rndNr >30 && rndNr <=60){
					newZombieState = 2;
				}
				if(rndNr > 60 && rndNr <= 100){
					newZombieState = 12;
				}
			}
			if(zombieState == 1){
				rndNr = (Random.value * 100);
				if(rndNr < 20){
					newZombieState = 0;
				}
				if(rndNr >= 20 && rndNr <= 75 ){
					newZombieState = 1;
				}
				if(rndNr > 80 && rndNr <= 90){
					newZombieState = 2;
				}
				if(rndNr > 90 && rndNr <= 100){
					newZombieState = 3;
				}

				// The bands are disjoint, so it does not matter that this check comes after the
				// higher bands.
				if(rndNr > 75 && rndNr <= 80){
					newZombieState = 12;
				}
			}
			if(zombieState == 12){
				rndNr = (Random.value * 100);

				// A roll of exactly 0 matches no band, so newZombieState keeps whatever it held
				// before.
				if(rndNr > 0 && rndNr <= 20){
					newZombieState = 2;
				}
				if(rndNr > 20 && rndNr <= 75 ){
					newZombieState = 12;
				}
				if(rndNr > 75 && rndNr <= 100){
					newZombieState = 3;
					// A short countdown makes the fall to state 3 lead quickly into state 4.
					stateChangerCD  =  0.5f;
				}
			}
			if(zombieState == 2){
				rndNr = (Random.value * 100);
				if(rndNr < 20){
					newZombieState = 0;
				}
				if(rndNr >= 20 && rndNr <= 60){
					newZombieState = 1;
				}
				if(rndNr > 60 && rndNr <= 80){
					newZombieState = 2;
				}
				if(rndNr > 80 && rndNr <= 90){
					newZombieState = 12;
				}
				if(rndNr > 90 && rndNr <= 100){
					newZombieState = 3;
					stateChangerCD  =  0.5f;
				}
			}
			if(zombieState == 3){
				newZombieState = 4;
				stateChangerCD  =  0.5f;
			}
			if(zombieState == 4 ){
				rndNr = (Random.value * 100);
				if(rndNr >= 0 && rndNr <= 50){
					newZombieState = 5;
				}
				if(rndNr > 50 && rndNr <= 100){
					newZombieState = 6;
					stateChangerCD  =  (1.0f);
				}
			}

			if(zombieState == 5 ){
				rndNr = (Random.value * 100);
				if(rndNr >= 0 && rndNr <= 90){
					newZombieState = 5;
				}
				if(rndNr > 90 && rndNr <= 100){
					newZombieState = 6;
					stateChangerCD  =  (1.0f);
				}
			}

			if(zombieState == 6){
				newZombieState = 0;
			}
			if(zombieState == 7){
				newZombieState = 7;
				// Shrinking the collider stops further trigger hits. The 10-second countdown
				// outlasts the 1.3-second destroy, so no later decision runs.
				myBoxCollider.size = new Vector3(0, 0, 0);
				Destroy(gameObject,1.3f);
				stateChangerCD  =  10;
			}
			if(zombieState == 8){
				newZombieState = 0;
			}
			if(zombieState == 9){
				newZombieState = 0;
			}
			if(zombieState == 10 ||zombieState == 11){
				// Ceil(Random.value*2) is 1 or 2, so adding 9 gives attack state 10 or 11.
				newZombieState = (int)(Mathf.Ceil(Random.value*2)+9);
				stateChangerCD = 0.5f;
			}

			// The new state takes effect only here, after the whole decision chain.
			zombieState=newZombieState;
		}
		// Each IsPlaying check keeps the cross-fade from restarting the clip on every frame.
		if(zombieState == 0 && !Zombie.GetComponent<Animation>().IsPlaying("idle")){
			Zombie.GetComponent<Animation>().CrossFade("idle",0.3f);
		}

		if(zombieState == 1){
			transform.Translate(0,0,1*Time.deltaTime);
			if(!Zombie.GetComponent<Animation>().IsPlaying("shamble")){
				Zombie.GetComponent<Animation>().CrossFade("shamble",0.3f);
			}
		}
		if(zombieState == 2){
			transform.Translate(0,0,1*Time.deltaTime);
			if(!Zombie.GetComponent<Animation>().IsPlaying("walk")){
				Zombie.GetComponent<Animation>().CrossFade("walk",0.3f);
			}
		}
		if(zombieState == 3 && !Zombie.GetComponent<Animation>().IsPlaying("fallToFace")){
			Zombie.GetComponent<Animation>().CrossFade("fallToFace",0.1f);
		}
		if(zombieState == 4 && !Zombie.GetComponent<Animation>().IsPlaying("beginToCrawl")){
			Zombie.GetComponent<Animation>().CrossFade("beginToCrawl",0.1f);
		}
		if(zombieState == 5){
			transform.Translate(0,0,1*Time.deltaTime);
			if(!Zombie.GetComponent<Animation>().IsPlaying("crawl")){
				Zombie.GetComponent<Animation>().CrossFade("crawl",0.1f);
			}
		}
		if(zombieState == 6 && !Zombie.GetComponent<Animation>().IsPlaying("standUp")){
			Zombie.GetComponent<Animation>().CrossFade("standUp",0.1f);
		}
		if(zombieState == 7 && !Zombie.GetComponent<Animation>().IsPlaying("fallBack")){
			Zombie.GetComponent<Animation>().CrossFade("fallBack",0.1f);
		}
		if(zombieState == 8 && !Zombie.GetComponent<Animation>().IsPlaying("hit1")){
			Zombie.GetComponent<Animation>().CrossFade("hit1",0.1f);
		}
		if(zombieState == 9 && !Zombie.GetComponent<Animation>().IsPlaying("hit2")){
			Zombie.GetComponent<Animation>().CrossFade("hit2",0.1f);
		}
		if(zombieState == 10 && !Zombie.GetComponent<Animation>().IsPlaying("attack1")){
			Zombie.GetComponent<Animation>().CrossFade("attack1",0.1f);
		}
		if(zombieState == 11 && !Zombie.GetComponent<Animation>().IsPlaying("attack2")){
			Zombie.GetComponent<Animation>().CrossFade("attack2",0.1f);
		}
		if(zombieState == 12){
			// Running moves 3 units per second, against 1 for the other moving states.
			transform.Translate(0,0,3*Time.deltaTime);
			if(!Zombie.GetComponent<Animation>().IsPlaying("run")){
				Zombie.GetComponent<Animation>().CrossFade("run",0.3f);
			}
		}
	}

	public virtual void OnTriggerEnter (Collider other) {
		if(other.tag =="barrier"){
			// Skipping when already in state 10 keeps the countdown from being reset while
			// attacking. The 0.01 countdown makes the next Update decide at once.
			if(zombieState != 10){
				Debug.Log("Barrier found");
				zombieState =10;
				stateChangerCD = 0.01f;
			}
		}
		if(other.tag =="explo"){
			Instantiate(blood,transform.position,transform.rotation);

			if(HP == 1){
				zombieState=7;
				stateChangerCD = 0.01f;
			}

			if(HP>1){
				if(HPCD <= 0){
					stateChangerCD =0.7f;
					// Ceil(Random.value*2)+7 picks hit state 8 or 9.
					zombieState = (int)(7+Mathf.Ceil(Random.value*2));
					HPCD = 0;

					HP-=1;
				}
			}
		}
	}

	public virtual void Main () {
	}
}
