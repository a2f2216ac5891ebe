using UnityEngine;
using DG.Tweening;

/// <summary>
/// Pressing M plays a three-part hop: a rise, then a fall back to the start height two offsets
/// further along, then a small bounce in place.
/// </summary>
public class ShowFly : MonoBehaviour {

	private Vector3 srcPoint;
	private float _Vsrc;
	private Animation anim;
	private float _V = 1.4f;
	private float _H = -0.6f;
	private float _Vup = 0.3f;
	private Vector3[] arr = new Vector3[]{ new Vector3(-0.3f,1.0f,0),new Vector3(-0.6f,0,0),new Vector3(-0.6f,0.30f,0),new Vector3(-0.6f,0,0) };

	Vector3[] path1 = new Vector3[1];
	Vector3[] path2 = new Vector3[1];
	Vector3[] path3 = new Vector3[2];
	// Use this for initialization
	void Start () 
	{
		// The resting height is captured once at Start, so every landing returns to this y even if
		// the object was moved later.
		_Vsrc = transform.position.y;
		DOTween.Init();
		anim = gameObject.GetComponent<Animation>();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.M)) {
			fly1();
		}
	}

	void fly1(){
		int numWp = arr.Length;
		Vector3[] path = new Vector3[numWp];
		
		// Tweens still running are killed first, so pressing M again restarts the hop from the
		// current position.
		transform.DOKill();
		
		// With _H -0.6 and _V 1.4, from (0, 0) the peak is (-0.6, 1.4) and the landing is (-1.2,
		// Vsrc), followed by a 0.3 rise and a return.
		path[0]=new Vector3(_H,_V,0) + transform.position;
		path[1]=new Vector3(_H*2 + transform.position.x,_Vsrc,transform.position.z);
		
		path[2]=path[1] + new Vector3(0,_Vup,0);
		path[3]=path[1];
		
		// The three segments are chained by OnComplete, taking 0.3 s, 0.33 s and 0.367 s, about
		// one second in total.
		path1[0] = path[0];
		path2[0] = path[1];
		path3[0] = path[2];
		path3[1] = path[3];
		transform.DOPath(path1,0.3f,PathType.CatmullRom,PathMode.Ignore,10,Color.red).SetEase(Ease.OutQuad).OnComplete (complete);
		anim.Play("fly");
	}

	void complete(){
		transform.DOPath(path2,0.33f,PathType.CatmullRom,PathMode.Ignore,10,Color.red).SetEase(Ease.OutQuad).OnComplete (complete1);
	}

	void complete1(){
		transform.DOPath(path3,0.367f,PathType.CatmullRom,PathMode.Ignore,10,Color.red).SetEase(Ease.OutQuad);
		anim.Play ("down");
	}

   

	/// <summary>
	/// A single-tween form of the same path, taking 0.6 s; nothing shown calls it.
	/// </summary>
	void fly(){
		int numWp = arr.Length;
		Vector3[] path = new Vector3[numWp];

		transform.DOKill();

		path[0]=new Vector3(_H,_V,0) + transform.position;
		path[1]=new Vector3(_H*2 + transform.position.x,_Vsrc,transform.position.z);

		path[2]=path[1] + new Vector3(0,_Vup,0);
		path[3]=path[1];

		transform.DOPath(path,0.6f,PathType.CatmullRom,PathMode.Ignore,10,Color.red).SetEase(Ease.OutQuad).OnWaypointChange(wayPointChange);
	}
	void wayPointChange(int index){
	}
}
