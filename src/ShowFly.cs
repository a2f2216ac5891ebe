/*
 * Runs a test hop on key M as three chained DOTween legs: a rise, a fall to the resting height,
 * and a small bounce. It plays the fly clip at the start and the down clip on landing. Start
 * records the resting height, so every landing returns to it. fly() builds the same points as one
 * continuous path.
 */
using UnityEngine;
using DG.Tweening;

public class ShowFly : MonoBehaviour {

	private Vector3 srcPoint;
	private float restY;
	private Animation anim;
	private float riseHeight = 1.4f;
	private float stepX = -0.6f;
	private float bounceHeight = 0.3f;
	/// <summary>
	/// Only the length of this array (four) is used, to size the path arrays.
	/// </summary>
	private Vector3[] waypoints = new Vector3[]{ new Vector3(-0.3f,1.0f,0),new Vector3(-0.6f,0,0),new Vector3(-0.6f,0.30f,0),new Vector3(-0.6f,0,0) };

	Vector3[] risePath = new Vector3[1];
	Vector3[] fallPath = new Vector3[1];
	Vector3[] bouncePath = new Vector3[2];
	// Use this for initialization
	void Start () 
	{
		// Captured once, so a hop started in mid-air still lands back at this height.
		restY = transform.position.y;
		DOTween.Init();
		anim = gameObject.GetComponent<Animation>();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.M)) {
			flyInParts();
		}
	}

	void flyInParts(){
		int numWp = waypoints.Length;
		Vector3[] path = new Vector3[numWp];
		
		// Kills running tweens on this transform, so a second press restarts from the current
		// position instead of stacking paths.
		transform.DOKill();
		
		// With stepX -0.6 and riseHeight 1.4, from (0, 0) the peak is (-0.6, 1.4) and the landing
		// is (-1.2, restY), followed by a 0.3 rise and a return.
		path[0]=new Vector3(stepX,riseHeight,0) + transform.position;
		path[1]=new Vector3(stepX*2 + transform.position.x,restY,transform.position.z);
		
		// path[3] equals path[1], so the bounce goes up 0.3 and comes back to the landing spot.
		path[2]=path[1] + new Vector3(0,bounceHeight,0);
		path[3]=path[1];
		
		// One-point arrays: each DOPath leg runs from wherever the previous leg ended to this
		// single point.
		risePath[0] = path[0];
		fallPath[0] = path[1];
		bouncePath[0] = path[2];
		bouncePath[1] = path[3];
		// The legs take 0.3, 0.33 and 0.367 seconds, about one second in all. The 10 is the path
		// resolution and red is the gizmo color.
		transform.DOPath(risePath,0.3f,PathType.CatmullRom,PathMode.Ignore,10,Color.red).SetEase(Ease.OutQuad).OnComplete (onRiseComplete);
		anim.Play("fly");
	}

	void onRiseComplete(){
		transform.DOPath(fallPath,0.33f,PathType.CatmullRom,PathMode.Ignore,10,Color.red).SetEase(Ease.OutQuad).OnComplete (onFallComplete);
	}

	/// <summary>
	/// The last leg has no completion callback, so the sequence ends here.
	/// </summary>
	void onFallComplete(){
		transform.DOPath(bouncePath,0.367f,PathType.CatmullRom,PathMode.Ignore,10,Color.red).SetEase(Ease.OutQuad);
		anim.Play ("down");
	}

   

	/// <summary>
	/// Covers the same four points as one 0.6 second path, plays no clips, and reports waypoint
	/// changes to wayPointChange.
	/// </summary>
	void fly(){
		int numWp = waypoints.Length;
		Vector3[] path = new Vector3[numWp];

		transform.DOKill();

		path[0]=new Vector3(stepX,riseHeight,0) + transform.position;
		path[1]=new Vector3(stepX*2 + transform.position.x,restY,transform.position.z);

		path[2]=path[1] + new Vector3(0,bounceHeight,0);
		path[3]=path[1];

		transform.DOPath(path,0.6f,PathType.CatmullRom,PathMode.Ignore,10,Color.red).SetEase(Ease.OutQuad).OnWaypointChange(wayPointChange);
	}
	void wayPointChange(int index){
	}
}
