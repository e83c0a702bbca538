/*
 * Drives four crossing barriers: start and end, each on the right and the left. A tap on a
 * barrier's collider in layer 13 starts RotateSignal, which swings the barrier between x angles
 * 178 and 252 and then writes 0 or 1 into that barrier's static state. Taps are ignored while
 * MainScript.checkProximity or checkProximity_up returns true for the barrier's marker. The static
 * Check_* methods let other code ask whether a car within 5 units of a marker faces a barrier in
 * state 0. Start must run before those methods, since it finds the markers.
 */
using UnityEngine;
using System.Collections;

public class Gate : MonoBehaviour
{
	public static GameObject StartRightGate;
	public static GameObject StartLeftGate;
	public static GameObject EndRightGate;
	public static GameObject EndLeftGate;
	
	Ray r;
	RaycastHit rinfo;
	/// <summary>
	/// Each is 0 or 1. RotateSignal writes it at the end of a 0-to-1 swing, and Update writes it at
	/// the start of a 1-to-0 swing.
	/// </summary>
	public static int StartGateRight;
	public static int StartGateLeft;
	public static int EndGateRight;
	public static int EndGateLeft;
	public static GameObject right_start;
	public static GameObject right_end;
	public static GameObject left_start;
	public static GameObject left_end;
	public static bool RightStart=false;
	public static bool LeftStart=false;
	public static bool RightEnd=false;
	public static bool LeftEnd=false;

	float timer;
	// Use this for initialization
	void Start ()
	{
		StartRightGate=GameObject.Find("GateRightStartPivot");
		StartLeftGate=GameObject.Find("GateLeftStartPivot");
		EndRightGate=GameObject.Find("GateRightEndPivot");
		EndLeftGate=GameObject.Find("GateLeftEndPivot");
		StartGateRight=0;
		StartGateLeft=0;
		EndGateRight=0;
		EndGateLeft=0;
		right_start=GameObject.Find("right_start");
		right_end=GameObject.Find("right_end");
		left_start=GameObject.Find("left_start");
		left_end=GameObject.Find("left_end");
		RightStart=false;
		LeftStart=false;
		RightEnd=false;
		LeftEnd=false;
		timer=Time.realtimeSinceStartup;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (MainScript.game_state == Constant.IN_GAME_STATE) {	
			r=Camera.main.ScreenPointToRay(Input.mousePosition);
			// The mask 1<<13 limits hits to layer 13, up to 100 units away.
			if(Input.GetMouseButtonDown(0) && Physics.Raycast(r, out rinfo, 100, 1<<13))
			{

				if(rinfo.collider.gameObject == StartRightGate && !MainScript.checkProximity(right_start,true))
				{
					if(StartGateRight==0)
					{

						// From state 0 this swings 178 to 252 and ends in state 1; yaw is 270 for
						// right-side barriers and 90 for left.
						StartCoroutine(RotateSignal(StartRightGate, 178, 252, 1,270,"StartGateRight"));
					
					}
					else if(StartGateRight==1)
					{
						// State drops to 0 before the swing, while the 0-to-1 swing sets 1 only
						// when it ends, so a barrier reads 0 during either swing.
						StartGateRight=0;
						
					
						StartCoroutine(RotateSignal(StartRightGate, 252, 178, 0,270,"StartGateRight"));
					
					}
				
				}
			
				// Left barriers test checkProximity_up instead of checkProximity.
				if(rinfo.collider.gameObject==StartLeftGate && !MainScript.checkProximity_up(left_start,true))
				{
					if(StartGateLeft==0)
					{
						StopCoroutine("RotateSignal");
						StartCoroutine(RotateSignal(StartLeftGate, 178, 252, 1,90,"StartGateLeft"));
					
					}
					else if(StartGateLeft==1)
					{
						StartGateLeft=0;
						StopCoroutine("RotateSignal");
					
						StartCoroutine(RotateSignal(StartLeftGate, 252, 178, 0,90,"StartGateLeft"));
					
					}
					
				}
				// End barriers follow the same pattern, using right_end and left_end as markers.
				if(rinfo.collider.gameObject == EndRightGate && !MainScript.checkProximity(right_end,true))
				{
					if(EndGateRight==0)
					{
						
						
						StartCoroutine(RotateSignal(EndRightGate, 178, 252, 1,270,"EndGateRight"));
						
					}
					else if(EndGateRight==1)
					{
						EndGateRight=0;
						
						
						StartCoroutine(RotateSignal(EndRightGate, 252, 178, 0,270,"EndGateRight"));
						
					}
					
				}

				if(rinfo.collider.gameObject==EndLeftGate && !MainScript.checkProximity_up(left_end,true))
				{
					if(EndGateLeft==0)
					{
						
						StartCoroutine(RotateSignal(EndLeftGate, 178, 252, 1,90,"EndGateLeft"));
						
					}
					else if(EndGateLeft==1)
					{
						EndGateLeft=0;
						
						StartCoroutine(RotateSignal(EndLeftGate, 252, 178, 0,90,"EndGateLeft"));
						
					}

				}
			
			

				
			}
		}
	}
	
	
	/// <summary>
	/// True only when the car is under 5 units from right_start and StartGateRight is 0. At 3 units
	/// it returns true with state 0 and false with state 1; at 6 units it returns false whatever
	/// the state. The other Check_* methods do the same against their own marker and state.
	/// </summary>
	public static bool Check_Right_Start(GameObject car)
	{
		if(Vector3.Distance(car.transform.position, right_start.transform.position)<5)
		{
			if(StartGateRight==0)
			{
				
				return true;
			}
			else
			{
				return false;
			}
		}
		return false;
	}
	public static bool Check_Right_End(GameObject car)
	{
		if(Vector3.Distance(car.transform.position, right_end.transform.position)<5)
		{
			if(EndGateRight==0)
			{
				
				return true;
			}
			else
			{
				return false;
			}
		}
		return false;
	}
	/// <summary>
	/// A 2-unit distance test only, ignoring every barrier state.
	/// </summary>
	public static bool Pass_car(GameObject car, GameObject gate)
	{
		if(Vector3.Distance(car.transform.position, gate.transform.position)<2)
		{
			return true;
		}
		return false;
		
	}
	public static bool Check_Left_Start(GameObject car)
	{
		if(Vector3.Distance(car.transform.position, left_start.transform.position)<5)
		{
			if(StartGateLeft==0)
			{
				
				return true;
			}
			else
			{
				return false;
			}
		}
		return false;
	}
	
	
	public static bool Check_Left_End(GameObject car)
	{
		if(Vector3.Distance(car.transform.position, left_end.transform.position)<5)
		{
			if(EndGateLeft==0)
			{
				
				return true;
			}
			else
			{
				return false;
			}
		}
		return false;
	}		
	
	
	/// <summary>
	/// Returns true without reading any state; the three methods below do the same.
	/// </summary>
	public bool OpenRightStart()
	{
			return true;
	}
	
	public bool OpenLeftStart()
	{
			return true;
	}
	
	
	public bool CloseRightEnd()
	{
			return true;
	}
	
	
	public bool CloseLeftEnd()
	{
			return true;
	}
	
	/// <summary>
	/// The collider is off during the swing so taps cannot start a second swing on the same
	/// barrier. Steps of 2 degrees a frame end only on exact equality, so startAngle and endAngle must
	/// differ by an even amount; 178 to 252 takes 37 frames.
	/// </summary>
	IEnumerator RotateSignal(GameObject g, float startAngle, float endAngle, int gatestate,int y, string gateName)
	{
		
		g.collider.enabled=false;
		float angle= startAngle;
		// Equal angles skip both loops and set the state at once.
		if(startAngle>endAngle)
		{
			while(angle!=endAngle)
			{
				g.transform.eulerAngles=new Vector3(angle,y,0);
				angle-=2;
				yield return null;
				
			}
		}
		else if(startAngle<endAngle)
		{
			while(angle!=endAngle)
			{
				g.transform.eulerAngles=new Vector3(angle,y,0);
				angle+=2;
				yield return null;
				
			}
		}
		// gateName picks the static state to set; any other name leaves the collider disabled.
		if(gateName=="StartGateRight")
		{
			g.collider.enabled=true;
			StartGateRight=gatestate;
			
		}
		else if(gateName=="StartGateLeft")
		{
			g.collider.enabled=true;
			StartGateLeft=gatestate;
			
		}
		else if(gateName=="EndGateRight")
		{
			g.collider.enabled=true;
			EndGateRight=gatestate;
			
		}
		else if(gateName=="EndGateLeft")
		{
			g.collider.enabled=true;
			EndGateLeft=gatestate;
		}
		
		
		
		yield return null;
		
	}
	
}
