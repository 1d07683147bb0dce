/*
 * Walks a NavMeshAgent through the AnimationType points under TargetGO, waiting at each one for
 * its stayTime while setting the animator's State and showing or hiding phone and Gun. Update does
 * nothing until Constants.BeginPressed is set and the EnemyScript reports alive. Once counter
 * reaches TCount, it picks the target, sends the agent there once, and on arrival calls
 * switchState and advances index. Panic is subscribed to HudScript.PlayerFire only while enabled;
 * it sends the agent at double speed toward the nearest HidePoint. switchState and LookForward
 * share counter and reset it, so each wait starts only once the turn is done.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.AI;
using System.Collections.Generic;

public class BossBehaviour : MonoBehaviour {

	public bool IsBoss=true;
	/// <summary>
	/// Start reads entry 0 of this array, so TargetGO needs at least one AnimationType child.
	/// </summary>
	private AnimationType [] TargetPoints;
	private float distThreshold=1f;
    public bool loop=true;
    public GameObject TargetGO;
	private Transform currentTarget;
	private HidePoint [] HidePoints;
	private Transform currentHidePoint;

	public Animator animator;
	private NavMeshAgent agent;
	/// <summary>
	/// counter adds up frame time and TCount is the wait at the current point; the two start equal,
	/// so movement begins on the first Update after Begin.
	/// </summary>
	private float counter;
	private float TCount;
	private Quaternion targetRotation;
	public GameObject phone;
	public GameObject Gun;
	private int index;
    private int HideIndex;

	private EnemyScript _Enemy;
	private float WalkSpeed;
	private AdjustNavmeshOffset adjustScript;
	private bool ExecutedOnce;

	public bool panic;
	private bool HidePointReached;

	/// <summary>
	/// Stops SetDestination being issued every frame; it is cleared on arrival, by Panic and by
	/// GoTowardsRide.
	/// </summary>
	private bool DestSet;
	private AnimationType AniScript;
	private HidePoint HideScript;

	// Use this for initialization
	IEnumerator Start () {

		_Enemy=GetComponent<EnemyScript>();
		agent=GetComponent<NavMeshAgent>();
		animator = GetComponentInChildren<Animator>();
        TargetPoints = this.TargetGO.GetComponentsInChildren<AnimationType>();
		HidePoints= TargetGO.GetComponentsInChildren<HidePoint>();
		adjustScript = FindObjectOfType<AdjustNavmeshOffset>();
		currentTarget=TargetPoints[index].transform;
		counter=TCount=TargetPoints[index].stayTime;
		WalkSpeed = agent.speed;
		while(!Constants.BeginPressed){
			yield return new WaitForSeconds(0.1f);
		}
	}

	void OnEnable() {
		HudScript.PlayerFire+=Panic;
	}

	void OnDisable(){
		HudScript.PlayerFire-=Panic;
	}

	// Update is called once per frame
	void Update () {

		if(!Constants.BeginPressed){
			return;
		}
		if(!_Enemy.IsAlive){
			return;
		}
		// When counter reaches TCount, the target is chosen again on each frame until the agent
		// arrives.
		counter +=Time.deltaTime;
		if(counter >=TCount){
			if (!panic) {
				currentTarget=TargetPoints[index].transform;
			}
			else{
				FindSafestDest();
			}

			// Anything within distThreshold (1 unit) counts as arrival.
			if(Vector3.Distance(transform.position,currentTarget.position)>distThreshold){
				if(!DestSet){
					setDest();
				}
			}
			else{

				if(panic){
					HidePointReached = true;	
				}
				switchState();
                if (this.loop == true)
                {
                    // With 4 points, looping turns index 3 into 0; without looping, index stays at
                    // the last point.
                    index = (index + 1) % TargetPoints.Length;
                }
                else
                {
                    if (index< TargetPoints.Length-1)
                    {
                        index++;
                    }
                }
				DestSet = false;
			}
		}
	}

	IEnumerator LookForward(){
		// Faces the direction the target point's own forward axis points, not the direction toward
		// the point.
		targetRotation = Quaternion.LookRotation(currentTarget.transform.forward);
		float rotThreshold=1f;
		animator.SetInteger("State",2);
		// Holding counter at zero each frame delays the stay timer until the yaw is within 1
		// degree.
		while(Constants.AngleDiff(transform.rotation.eulerAngles.y,targetRotation.eulerAngles.y)>rotThreshold){
			counter=0f;
			transform.rotation=Quaternion.Lerp(transform.rotation, targetRotation, Time.deltaTime * 2 );
			yield return null;
		}
	}

	private void Panic(){
		// Only the first fire with hide points sets panic; forcing counter to TCount makes the
		// next Update re-plan at once.
		if (HidePoints.Length != 0 && !ExecutedOnce) {
			Debug.Log ("Panic");
			panic = true;
			ExecutedOnce = true;
			counter = TCount;
			DestSet = false;
		}
		AniScript = currentTarget.GetComponent<AnimationType>();
		// This runs on every fire and drops a pending stand-up while at a SIT point.
		if(AniScript && AniScript.animType==AnimationType.Type.SIT){
			CancelInvoke("StandUpAnim");
		}
	}

	private void setDest(){
		if(!panic){
			animator.SetInteger("State",1);
			agent.speed=WalkSpeed;
			// Acceleration is four times speed: a WalkSpeed of 3.5 gives 3.5 and 14 when calm, and
			// 7 and 28 in panic.
			agent.acceleration=agent.speed*4;
		}
		else{
			animator.SetInteger("State",7);
			agent.speed=WalkSpeed*2;
			agent.acceleration=agent.speed*4;
		}
		agent.SetDestination(currentTarget.position);
		DestSet=true;
	}

	void FindSafestDest(){
		if(!HidePointReached){
			// Chooses the nearest HidePoint, but the last target point wins if it is closer still.
			float dist=Vector3.Distance(transform.position,HidePoints[0].transform.position);
			currentHidePoint=HidePoints[0].transform;
			foreach(HidePoint p in HidePoints){
				float newDist=Vector3.Distance(transform.position,p.transform.position);
				if(newDist < dist){
					dist=newDist;
					currentHidePoint=p.transform;
				}
			}
			float lastPointDist=Vector3.Distance(transform.position,TargetPoints[TargetPoints.Length-1].transform.position);
			if(lastPointDist < dist){
				currentHidePoint=TargetPoints[TargetPoints.Length-1].transform;
			}
			currentTarget = currentHidePoint;		
		}
		else{
			currentTarget=TargetPoints[TargetPoints.Length-1].transform;
		}
	}



	void switchState(){
		AniScript = currentTarget.GetComponent<AnimationType>();
		HideScript = currentTarget.GetComponent<HidePoint>();

		if (!panic) {
			// The calm branch expects an AnimationType on the point it has reached.
			TCount = AniScript.stayTime;


			if(AniScript.animType == AnimationType.Type.SIT) {

				if(phone!=null) {
					phone.SetActive (false);
				}
				if(Gun!=null) {
					Gun.SetActive (false);
				}

				SitAfterLooking();


			}
			else if(AniScript.animType == AnimationType.Type.DRINK) {

				if(phone!=null) {
					phone.SetActive (false);
				}
				if(Gun!=null) {
					Gun.SetActive (false);
				}

				StartCoroutine("LookForward");
				animator.SetInteger("State",5);
				counter=0f;

			}
			else if(AniScript.animType == AnimationType.Type.PHONE) {

				if(phone!=null) {
					phone.SetActive (true);
				}
				if(Gun!=null) {
					Gun.SetActive (false);
				}

				StartCoroutine("LookForward");
				animator.SetInteger("State",4);
				// Ends the call one second before the stay is over.
				Invoke("cutCall",AniScript.stayTime-1);
				counter=0f;
			}
			else if(AniScript.animType == AnimationType.Type.NORMAL) {

				if(phone!=null) {
					phone.SetActive (false);
				}
				if(Gun!=null) {
					Gun.SetActive (true);
				}

				StartCoroutine("LookForward");
				animator.SetInteger("State",2);
				counter=0f;
			}
			else if(AniScript.animType == AnimationType.Type.TALK) {

				if(phone!=null) {
					phone.SetActive (false);
				}
				if(Gun!=null) {
					Gun.SetActive (false);
				}

				StartCoroutine("LookForward");
				animator.SetInteger("State",12);
				counter=0f;

			}
			else if(AniScript.animType == AnimationType.Type.LOOKAROUND) {

				if(phone!=null) {
					phone.SetActive (false);
				}
				if(Gun!=null) {
					Gun.SetActive (true);
				}

				StartCoroutine("LookForward");
				animator.SetInteger("State",15);
				counter=0f;

			}
		}

		else{

			// A panic arrival at a HidePoint poses by its type; otherwise only a NORMAL point gets
			// a pose.
			if(HideScript != null){
				
				TCount = HideScript.stayTime;

				if(HideScript.animType == HidePoint.Type.DUCK) {
					
					if(phone!=null) {
						phone.SetActive (false);
					}
					if(Gun!=null) {
						Gun.SetActive (true);
					}

					StartCoroutine("LookForward");
					animator.SetInteger("State",6);
					counter=0f;
					
				}
				else if(HideScript.animType == HidePoint.Type.IDLE) {
					
					if(phone!=null) {
						phone.SetActive (false);
					}
					if(Gun!=null) {
						Gun.SetActive (true);
					}
					
					StartCoroutine("LookForward");
					animator.SetInteger("State",2);
					counter=0f;
				}
				else if(HideScript.animType == HidePoint.Type.CROUCHAIM) {
					
					if(phone!=null) {
						phone.SetActive (false);
					}
					if(Gun!=null) {
						Gun.SetActive (true);
					}
					
					StartCoroutine("LookForward");
					animator.SetInteger("State",13);
					counter=0f;
					
				}
				else if(HideScript.animType == HidePoint.Type.STANDAIM) {
					
					if(phone!=null) {
						phone.SetActive (false);
					}
					if(Gun!=null) {
						Gun.SetActive (true);
					}
					
					StartCoroutine("LookForward");
					animator.SetInteger("State",14);
					counter=0f;
					
				}
			}
			else{
				TCount = AniScript.stayTime;
				if(AniScript.animType == AnimationType.Type.NORMAL) {
					
					if(phone!=null) {
						phone.SetActive (false);
					}
					if(Gun!=null) {
						Gun.SetActive (true);
					}
					
					StartCoroutine("LookForward");
					animator.SetInteger("State",2);
					counter=0f;
				}
			}
		}
	}

	void SitAfterLooking(){

		if(adjustScript!=null){
			adjustScript.setSitOffset(agent);
		}

	
		StartCoroutine("LookForward");
		animator.SetInteger("State",3);
		// Starts standing three seconds before the stay ends; StandUpAnim waits three more seconds
		// before restoring the stand offset.
		Invoke("StandUpAnim",AniScript.stayTime-3);
		counter=0f;
	}

	void StandUpAnim(){
		
		if(adjustScript!=null){
			Invoke("setStandupOffset",3);
		}
		animator.SetInteger("State",8);
	}

	void setStandupOffset(){
		adjustScript.setStandOffset(agent);
	}

	void cutCall(){
		animator.SetInteger("State",11);
	}

	public void GoTowardsRide(){
		// Pushing counter up to TCount and clearing DestSet makes the next Update send the agent
		// out again.
		counter=TCount;
		DestSet = false;
	}

	//SET lower anim speed to convert to walk anim speed
	public void HaltAnim(){
		animator.speed=0.2f;
	}

}
