/*
 * Moves an animal over the NavMesh, wandering between random points with walk and idle clips while
 * calm, and running once the static Alert flag is set. The move coroutine picks a point with
 * getPos, sets the agent's destination and picks random clip variants, while Update sets speed and
 * animation each frame and restarts move near the destination. Alerted bears and rhinos first run
 * around, then after a random delay chase the player and, when close, attack and start the
 * game-over coroutine.
 */
using UnityEngine;
using System.Collections;

public class Animal : MonoBehaviour
{
	/// <summary>
	/// Static, so setting it alerts every animal at once; each animal's Start resets it to false.
	/// </summary>
	public static bool Alert = false;
	public enum Animals
	{
		Deer,Bear,Rhino,Rabit
	}
	public Animals TypeOfAnimal;
	private Animation anim;

	public string[] walkAnim;
	public string[] runAnim;
	public string[] idleAnim;
	public string attackAnim;

	public float walkRadius = 5f;//a default value
	public Vector3 currTarget;
	public NavMeshAgent agent;
	private NavMeshPath path;

	public Material[] Mats;
	public SkinnedMeshRenderer Skin;
	public GameObject player;

	public bool isStop = false;

	private int indexOfWalk;
	private int indexOfRun;
	private int indexOfIdle;

	private GamePlayController GPC;
	private bool isDirectAlert;
	
	void Start ()
	{
		GPC = FindObjectOfType<GamePlayController>();

		// Wander radius by series: rifle 30, shotgun 15, any other keeps 5.
		if(PlayerPrefs.GetString("CurrentSeries") == "rifle")
		{
			walkRadius = 30f;
		}
		else if(PlayerPrefs.GetString("CurrentSeries") == "shotgun")
		{
			walkRadius = 15f;
		}
		agent = gameObject.GetComponent<NavMeshAgent> ();
		agent.updateRotation = true;
		Alert = false;
		path = agent.path;
		player = GameObject.FindWithTag("Player");
		anim = GetComponent<Animation>();

		if (TypeOfAnimal.Equals (Animals.Deer)) {

			// Renderer.materials returns a copy, so the first slot is replaced in the copy and the
			// array assigned back, giving each deer a random skin.
			Material[] newMats = Skin.materials;
			newMats[0]=Mats[Random.Range(0,Mats.Length)];
			Skin.materials = newMats;
			
		}


		StartCoroutine (move ());
	}

	//actually i slightly changed the algorithm in "agent.SetDestination(currTarget);" to increase the speed in case of alerted raction.
	//thats y code look like little differs between below functions...

	public Vector3 getPos()
	{
		NavMeshHit closestHit;
		// For rifle the sphere is centred on the animal; for shotgun on the player when the animal
		// is over 40 away, otherwise on the animal. The shotgun radius is changed after the sphere
		// is drawn, so it sets this sampling radius and the next sphere.
		Vector3 randomDirection = Random.insideUnitSphere * walkRadius;

		if(PlayerPrefs.GetString("CurrentSeries") == "rifle")
		{
			randomDirection+=transform.position;
		}
		else if(PlayerPrefs.GetString("CurrentSeries") == "shotgun")
		{
			print("Distance : " + Vector3.Distance(player.transform.position,transform.position).ToString());

			if(Vector3.Distance(player.transform.position,transform.position) > 40f)
			{
				walkRadius = 25f;
				randomDirection+=player.transform.position;
			}
			else
			{
				walkRadius = 15f;
				randomDirection+=transform.position;
			}
		}
		// Snaps the point to the NavMesh within walkRadius on area mask 1; move treats an x of
		// Mathf.Infinity as no point found.
		NavMesh.SamplePosition (randomDirection, out closestHit, walkRadius, 1);
		Vector3 result = closestHit.position;
		print ("Getting pos again ");
		return result;
	
	}

	IEnumerator LetsChange()
	{
		if (Alert)
		{
			yield return new WaitForSeconds(2);
			currTarget=getPos();//I don't know whats up with this randomizer but it works!
			agent.SetDestination(currTarget);
		} 

		else 
		{

			indexOfIdle = Random.Range(0,idleAnim.Length);
			indexOfWalk = Random.Range(0,walkAnim.Length);
			indexOfRun = Random.Range(0,runAnim.Length);

			isStop = false;
			currTarget=getPos();//I don't know whats up with this randomizer but it works!
			
			
			agent.SetDestination(currTarget);

			yield return new WaitForSeconds(5f);
			isStop = true;
		}
	}


	/// <summary>
	/// Waits 0.1 s when alerted or 5 s when calm before clearing isStop, so a calm animal idles
	/// about 5 s at each stop; with no valid target it retries next frame.
	/// </summary>
	IEnumerator move()
    {
		
		path = new NavMeshPath();
		
		currTarget=getPos();//I don't know whats up with this randomizer but it works!
		if (currTarget.x != Mathf.Infinity)
		{
			
			agent.SetDestination(currTarget);

			indexOfIdle = Random.Range(0,idleAnim.Length);
			indexOfWalk = Random.Range(0,walkAnim.Length);
			indexOfRun = Random.Range(0,runAnim.Length);

			if (Alert)
			{
				
				yield return new WaitForSeconds(0.1f);
			}
			else
			{
				yield return new WaitForSeconds(5f);
			}
			isStop = false;
		} 
		else 
		{
		yield return null;
		StartCoroutine(move ());
		}
		

    }
	void OnAlertReaction()
	{

	}

	IEnumerator searchingForShooterDelay()
	{
		// Int Range gives 5 to 14 seconds before a bear or rhino heads straight for the player.
		yield return new WaitForSeconds(Random.Range(5,15));
		isDirectAlert=true;
	}

	void Update ()
	{
		
		
		
		if (Alert)
		{
			if (TypeOfAnimal.Equals (Animals.Bear) || TypeOfAnimal.Equals (Animals.Rhino))
			{
				agent.acceleration=2f;
				// Re-rolled every alerted frame, so speed varies between 3 and 6 while running.
				agent.speed=Random.Range(3f,6f);
				if (!isDirectAlert)//first searching for the shooter
				{
					if (!anim.IsPlaying(runAnim[indexOfRun]))
					{
						anim.clip = anim.GetClip(runAnim[indexOfRun]);
						anim.CrossFade(runAnim[indexOfRun]);
						StartCoroutine(searchingForShooterDelay());
					}
					if(agent.remainingDistance < 2f)
					{
						StartCoroutine(move());
					}
				} else {//moving to the shooter's direction
					agent.SetDestination(player.transform.position);
					// Within 3 units the agent halts and attacks; the game-over coroutine starts
					// whenever the attack clip is not already playing.
					if(Vector3.Distance(gameObject.transform.position,player.transform.position) < 3f){

						agent.acceleration=60f;
						agent.speed = 0f;

						if(!anim.IsPlaying(attackAnim))
						{
							anim.CrossFade(attackAnim);
							StartCoroutine(GPC.OnGameOver());
						}
					}
				}


				
			} 
			else 
			{
				if (!anim.IsPlaying(runAnim[indexOfRun])){

					anim.clip = anim.GetClip(runAnim[indexOfRun]);
					anim.CrossFade(runAnim[indexOfRun]);
					agent.acceleration=2f;
					// Deer and rabbits only flee; their speed is rolled when the run clip starts.
					if (TypeOfAnimal.Equals (Animals.Deer)) {
						agent.speed=Random.Range(2.5f,3.5f);
					}
					else if(TypeOfAnimal.Equals(Animals.Rabit))
					{
						agent.speed=Random.Range(0.5f,1.5f);
					}
	
				}
				
				if(agent.remainingDistance < 2f){
					StartCoroutine(move());
				}

			}

		}
		else
		{
			if (isStop) {

				if (!anim.IsPlaying (idleAnim[indexOfIdle])) {
					anim.clip = anim.GetClip (idleAnim[indexOfIdle]);
					anim.CrossFade (idleAnim[indexOfIdle], 0.3f);
				}
				// High acceleration with zero speed halts the agent almost at once.
				agent.acceleration=60f;
				agent.speed = 0f;
					
		} else {
			if (!anim.IsPlaying (walkAnim[indexOfWalk])) {
				anim.clip = anim.GetClip (walkAnim[indexOfWalk]);
				anim.CrossFade (walkAnim[indexOfWalk]);
			}
			

				agent.acceleration = 2f;
				if (TypeOfAnimal.Equals (Animals.Bear))
				{
					agent.speed = 1f;
					
				}
				else if(TypeOfAnimal.Equals(Animals.Rhino))
				{
					agent.speed =1f ;
					
				}
			else if (TypeOfAnimal.Equals(Animals.Deer))
				{
					agent.speed = 0.4f;
				}
			else if (TypeOfAnimal.Equals(Animals.Rabit))
			{
				agent.speed = 0.35f;
			}

			// Near the target it stops to idle while move picks the next target, walked to only
			// after move clears isStop.
			if (agent.remainingDistance < 5f) {
					isStop = true;
					StartCoroutine (move ());
				}
			}

		}
		
	}
}
