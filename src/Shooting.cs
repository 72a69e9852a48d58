/*
 * Fires the gun when a touch lands on the shoot button. On a mouse-down frame it checks every
 * touch, plays the shoot animation, and, if GameManager.bulletcount is above zero and the game is
 * not paused, spawns a projectile at barrelEnd. Each shot then has GameManager deduct a bullet and
 * rerun its completion check.
 */
using UnityEngine;

public class Shooting : MonoBehaviour {

	public GameObject rocketPrefab;
	public Transform barrelEnd;
	public GUITexture button ;
public GameObject Lfail;
public GameObject Lcamplte;
public GameObject gun;
	public static bool TempBool;

	private GameObject gamemanager;

	void Awake()
	{
		gamemanager = GameObject.Find ("GameManager");
	}
	void Start ()
	{
			
	}


	void Update ()
	{
		if( Input.GetMouseButtonDown(0) )
				
			{
				if(Input.touchCount > 0)
				{

				for(int a = 0 ;a < Input.touchCount ; a++)
				{
					Rect Btn = button.GetScreenRect();

					if( Btn.Contains(Input.GetTouch(a).position) )
					{
						gun.GetComponent<Animation> ().Play ("shoot");
						// TempBool is set to true after a projectile spawns and to false when a
						// button touch finds no bullets left.
						if(GameManager.bulletcount > 0)
						{
							if(Time.timeScale == 1 )
							{	
								GameObject bullet = Instantiate(rocketPrefab, barrelEnd.position, barrelEnd.rotation) as GameObject;
								if (bullet)
								{
									// A force of 20000 is applied once along barrelEnd.forward, at
									// spawn.
									bullet.GetComponent<Rigidbody>().AddForce(barrelEnd.forward * 20000);
									TempBool = true;
								}
								
								Invoke ("Check",0);
							}
						}
						else { TempBool = false; }

					}
		

				}
			}	
		}
	}


	void Check()
	{
		GameManager.instance.ReduceBullets();
		// SendMessage calls the private Check on the object named GameManager that was found in
		// Awake.
		gamemanager.SendMessage("Check");
	}

	}
