/*
 * Shakes the camera by moving its viewport rect to a random offset each frame while isshakeCamera
 * is set, dividing the swing by mReduction each frame and resetting the rect once the swing falls
 * below 0.05.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {
		private static CameraShake instance;
		public static CameraShake Instance {
				get {
						return instance;	
				}
		}
	
	//抖动相机
		public Camera cam;
		public bool isshakeCamera=false;
		private float mShakeSwing;
		public float mScaleRate=0.1f;
	public float mReduction=1.1f;
	public float shakeSet=0.2f;
	void Awake ()
	{
		instance = this;
	}
	// Use this for initialization
	void Start () {
		mShakeSwing=shakeSet;
	}
	
	// Update is called once per frame
	void Update () {
		if (isshakeCamera) {
			// Each axis is offset by a random value in plus or minus mShakeSwing times mScaleRate,
			// so 0.2 and 0.1 give at most 0.02 of the screen.
			cam.rect = new Rect (mScaleRate * (Random.Range (0, mShakeSwing * 2) - mShakeSwing), mScaleRate * (Random.Range (0, mShakeSwing * 2) - mShakeSwing), 1f, 1f);  
			// With shakeSet 0.2 and mReduction 1.1 the swing drops below 0.05 on the fifteenth
			// frame.
			mShakeSwing=mShakeSwing/mReduction;
			if(mShakeSwing<0.05f)
			{
				mShakeSwing=shakeSet;
				isshakeCamera=false;
				cam.rect=new Rect(0,0,1,1);
			}
		}
	}
	
	public void shakeCamera()
	{
		isshakeCamera = true; 
	}
}
