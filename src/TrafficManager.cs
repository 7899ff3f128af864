/*
 * Runs a pool of traffic vehicles past the player. Start gathers the vehicles, parents them under
 * this object and finds the tagged player and its Road component. Each Update moves every vehicle
 * forward and steers vehicles that have fallen behind the player out of the player's lane. It
 * respawns vehicles that drift too far ahead of or behind the camera and speeds up a slower
 * vehicle directly ahead in the same lane. Lanes are the x positions -0.3, 0 and 0.3, which is
 * what the exact-x lane checks rely on.
 */
using UnityEngine;

[System.Serializable()]
public class TrafficManager : MonoBehaviour {

	public TrafficController[] motors;

	public GameObject playerObject;

	public Road playerInfo;

	public float overDist = 10;
	
	public float downDist = 2;

	int i;

	int speed;

	float dist;

	Vector3 dir;
	
	PSDirect psDir = PSDirect.NULL;

	TrafficController tempMotor;

	TrafficController nearMotor;

	Vector3 distToPlayer;

	float trafficPs;

	float trafficDist;

	public void Start () {
		// An empty inspector array falls back to every TrafficController in the scene.
		if(motors.Length == 0)
		{
			motors = FindObjectsOfType(typeof(TrafficController)) as TrafficController[];
		}
		for(i=0; i<motors.Length; i++)
		{
			motors[i].transform.parent = transform;
		}
		// playerInfo is fetched only when playerObject is unassigned, so an assigned player needs
		// playerInfo set too.
		if(playerObject==null)
		{
			playerObject = GameObject.FindGameObjectWithTag("Player");
			playerInfo = (Road)playerObject.GetComponent(typeof(Road));
		}
	}

	public void Update () {
		if(motors.Length == 0)
		{
			return;
		}
		if(playerInfo.orientMode == ORIENTMODE.NULL)
		{
			// Each arrow key release shifts the player one lane width of 0.3 along x.
			if(Input.GetKeyUp(KeyCode.RightArrow))
			{
				playerObject.transform.Translate(new Vector3(0.3f, 0, 0));
			}
			else if(Input.GetKeyUp(KeyCode.LeftArrow))
			{
				playerObject.transform.Translate(new Vector3(-0.3f, 0, 0));
			}
		}
		for(i=0; i<motors.Length; i++)
		{
			tempMotor = motors[i];
			speed = tempMotor.speed;
			// Moves along local z at 3 * speed / 100 units per second, so speed 100 gives 3 units
			// per second.
			tempMotor.tr.Translate(new Vector3(0, 0, 3) * speed * Time.deltaTime/100);
			
			distToPlayer = tempMotor.tr.position - playerObject.transform.position;
			// A vehicle behind the player is pushed out of the player's lane and capped at the
			// player's speed if it is faster.
			if(distToPlayer.z < 0)
			{
				float newPosX = getBackXpos( tempMotor.tr.position.x );
				Vector3 newPos = tempMotor.tr.position;
				tempMotor.tr.position = new Vector3(newPosX, newPos.y, newPos.z);
				if(tempMotor.speed > playerInfo.speed)
				{
					tempMotor.setSpeed( (int)Mathf.Min(tempMotor.oldSpeed, playerInfo.speed) );
				}
			}
			if((tempMotor.tr.position.z - Camera.mainCamera.transform.position.z) > 30)
			{
				// Random.Range(-1, 2) on ints yields -1, 0 or 1, so times 3 and divided by 10 it
				// places the vehicle in lane -0.3, 0 or 0.3.
				trafficPs = Random.Range(-1, 2) * 3;
				// The integer Range gives 5 to 14, so the vehicle respawns that far behind the
				// player at its oldSpeed.
				trafficDist = -Random.Range(5, 15);
				tempMotor.tr.position = new Vector3(trafficPs/10, 0, playerObject.transform.position.z + trafficDist);
				tempMotor.setSpeed(tempMotor.oldSpeed);
			}
			else if((tempMotor.tr.position.z - Camera.mainCamera.transform.position.z) < -15)
			{
				// If it is more than 15 units behind the camera, it respawns 17 to 22 units ahead
				// at the larger of oldSpeed and player speed minus 0 to 19.
				trafficPs = Random.Range(-1, 2) * 3;
				trafficDist = Random.Range(17, 23);
				tempMotor.tr.position = new Vector3(trafficPs/10, 0, playerObject.transform.position.z + trafficDist);
				tempMotor.setSpeed((int)Mathf.Max( playerInfo.speed - Random.Range(0, 20), tempMotor.oldSpeed  ));
			}
			else
			{
				// Only a vehicle at exactly the same x counts, so this is the nearest car in the
				// same lane.
				nearMotor = getNearMotor(tempMotor);
				if(nearMotor != null && getDist(tempMotor, nearMotor) < downDist)
				{
					psDir = getDirection(tempMotor.tr, nearMotor.tr);
					if(psDir == PSDirect.FORWARD)
					{
						Debug.DrawLine(tempMotor.tr.position, 
							nearMotor.tr.position, 
							Color.yellow);
						// A slower vehicle ahead is set 5 above this one, so a vehicle at 40
						// behind one at 30 sets the front vehicle to 45.
						if(nearMotor.speed - tempMotor.speed < 0)
						{
							nearMotor.setSpeed(tempMotor.speed + 5);
						}
					}
				}
			}
		}
	}

	public float getDist(TrafficController from, TrafficController to)
	{
		return (from.tr.position - to.tr.position).magnitude;
	}

	/// <summary>
	/// Returns Mathf.Infinity when no other vehicle exists.
	/// </summary>
	public float getMinDist(TrafficController mot)
	{
		float ret = Mathf.Infinity;
		float temp = 0;
		for(int i = 0; i<motors.Length; i++)
		{
			if(motors[i] == mot)
			{
				continue;
			}
			temp = (motors[i].tr.position - mot.tr.position).magnitude;
			if(temp < ret)
				ret = temp;
		}
		return ret;
	}

	public TrafficController getNearMotor(TrafficController mot)
	{
		float ret = Mathf.Infinity;
		float temp = 0;
		// With no other vehicle sharing this exact x, index stays -1 and null is returned.
		int index = -1;
		for(int i = 0; i<motors.Length; i++)
		{
			if(motors[i] == mot)
			{
				continue;
			}
			if(motors[i].tr.position.x != mot.tr.position.x)
			{
				continue;
			}
			temp = (motors[i].tr.position - mot.tr.position).magnitude;
			if(temp < ret)
			{
				ret = temp;
				index = i;
			}
		}
		return index < 0 ? null : motors[index];
	}

	/// <summary>
	/// The larger axis of the offset decides, and ties go to z. Me at z 5 and other at z 8 give -3,
	/// so the result is FORWARD, meaning the other is ahead.
	/// </summary>
	public PSDirect getDirection(Transform meTr, Transform otherTr)
	{
		Vector3 dirVec = meTr.position - otherTr.position;
		if( Mathf.Abs(dirVec.x) > Mathf.Abs(dirVec.z) )
			return (dirVec.x > 0 )? PSDirect.LEFT : PSDirect.RIGHT;
		else
			return (dirVec.z > 0) ? PSDirect.BACKWARD : PSDirect.FORWARD;
	}
	
	/// <summary>
	/// Gives the same result as getDirection by comparing per-axis distances.
	/// </summary>
	public PSDirect getEachDirection(Transform meTr, Transform otherTr)
	{
		float MeToOtherXdist = Mathf.Abs(meTr.position.x - otherTr.position.x);
		float MeToOtherZdist = Mathf.Abs(meTr.position.z - otherTr.position.z);
		if( MeToOtherXdist > MeToOtherZdist)
			return (meTr.position.x > otherTr.position.x) ? PSDirect.LEFT : PSDirect.RIGHT;
		else
			return (meTr.position.z > otherTr.position.z) ? PSDirect.BACKWARD : PSDirect.FORWARD;
	}

	public float getBackXpos(float xPos)
	{
		float playerX = playerObject.transform.position.x;
		// A vehicle more than 0.3 from the player's x is already in another lane and keeps its x.
		if( Mathf.Abs(xPos - playerX) > 0.3f)
		{
			return xPos;
		}
		if(xPos != 0)
		{
			// Between the outer lanes, a player at exactly 0 gets 0.3, and any other x leaves the
			// vehicle unchanged.
			if( (playerX > -0.3f) && (playerX < 0.3f) )
			{
				if( (playerX == -0.3f) || (playerX == 0) )
				{
					return 0.3f;
				}
				else if( (playerX == 0) || (playerX == 0.3f) )
				{
					return -0.3f;
				}
				else
				{
					return xPos;//ERROR SITUATION
				}
			}
			else if( playerX <= -0.3f )
			{
				// A player at or left of -0.3 sends the vehicle to the right lane.
				return 0.3f;
			}
			else if( playerX >= 0.3f )
			{
				return -0.3f;
			}
		}
		else
		{
			// A vehicle in the centre lane goes left or right at random.
			return randomTwice(-0.3f, 0.3f);
		}
		return xPos;
	}
	
	public float randomTwice(float num1, float num2)
	{
		// Returns num2 when Random.value is at most 0.5, otherwise num1, giving about even odds.
		return (Random.value <= 0.5f) ? num2 : num1;
	}

	public void Main(){}
}
