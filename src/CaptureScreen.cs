/*
 * Renders frames of a named animation clip through a camera and saves each frame as a PNG. OnGUI
 * offers four buttons: capture the single frame at num, capture the whole clip, capture a
 * start-to-end frame range, and reset num to zero. Each capture poses the model the same way:
 * enable the clip state, set its time, call Sample, then disable it, so the pose is applied
 * without the clip playing on. The num field is shared by all three capture paths, both as the
 * frame index that sets the sample time and as the file-name suffix.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class CaptureScreen : MonoBehaviour
{

	public Animation ani;

	public Camera camera;

	public string animationClipName;
	public float frameRate;   //你的动画的帧率

	// 开始截屏的时间（时间即是帧率*总帧数，换而言之，你要指定从第几帧开始截屏）
	public float startFrame;
	// 结束截屏的时间（你要指定到第几帧的时候结束截屏）
	public float endFrame;

	/// <summary>
	/// Frame counter shared by every capture path; both coroutines reset it to 0 before they start.
	/// </summary>
	private int num;

	void OnGUI ()
	{
		if (GUI.Button (new Rect (0, 0, 150, 30), "Capture")) {
			
				ani.name = animationClipName;
				ani [animationClipName].enabled = true;
				ani [animationClipName].weight = 1.0f;
				// Frame index becomes seconds, e.g. frameRate 30 and num 15 give 0.5 s; num is
				// raised only after the capture, so the file name matches the sampled frame.
				ani [animationClipName].time = num / frameRate;
				
				// 用于进行采样计算
				ani.Sample ();
				ani [animationClipName].enabled = false;
			CaptureCamera (camera, new Rect ( 0 , 0 , Screen.width , Screen.height ));
			num++;
		}

		if (GUI.Button (new Rect (0, 100, 150, 30), "autoCapture")) {
			StartCoroutine (autoCapture ());
		}
		if (GUI.Button (new Rect (0, 200, 150, 30), "autoCaptureCertainAni")) {
			StartCoroutine (autoCaptureCertainAni ());
		}
		if (GUI.Button (new Rect (0, 300, 150, 30), "reset")) {
			num = 0;
		}
	}
	IEnumerator autoCaptureCertainAni()
	{
		ani.name = animationClipName;
		// Frames become seconds, e.g. frameRate 30, startFrame 10 and endFrame 40 give times 0.333
		// to 1.333; because the test is <=, endFrame itself is captured, for 31 files.
		float aniLength = endFrame / frameRate;
		Debug.LogError ("aniL:"+aniLength);
		float curTime = startFrame / frameRate;
		num = 0;
		
		while ( curTime <= aniLength )
		{
			// 从当前帧开始等待0.2秒后再截屏
			yield return new WaitForSeconds(0.2f);
			
			ani[animationClipName].enabled = true;
			ani[animationClipName].weight = 1.0f;
			ani[animationClipName].time = curTime;
			
			// 用于进行采样计算
			ani.Sample();
			ani[animationClipName].enabled = false;
			
			CaptureCamera(camera, new Rect ( 0 , 0 , Screen.width , Screen.height ));
			
			num ++;
			// The time is recomputed from startFrame + num on each pass, not accumulated, so float
			// error does not build up across frames.
			curTime = (startFrame + num) / frameRate;
		}
		Debug.LogError("Over总共"+num+"帧");
	}

	IEnumerator autoCapture ()
	{
		ani.name = animationClipName;
		// With a 1 s clip at frameRate 30, times 0/30 to 30/30 pass the test, giving 31 captures.
		float aniLength = ani [animationClipName].length;
		Debug.LogError ("aniL:"+aniLength);
		float curTime = 0.0f;
		num = 0;
		//从0开始截屏
		curTime = 0.0f;
		
		while ( curTime <= aniLength )
		{
			// 从当前帧开始等待0.2秒后再截屏
			yield return new WaitForSeconds(0.2f);
			
			ani[animationClipName].enabled = true;
			ani[animationClipName].weight = 1.0f;
			ani[animationClipName].time = curTime;
			
			// 用于进行采样计算
			ani.Sample();
			ani[animationClipName].enabled = false;
			
			CaptureCamera(camera, new Rect ( 0 , 0 , Screen.width , Screen.height ));
			
			num ++;
			curTime = num / frameRate;
		}
		Debug.LogError("Over总共"+num+"帧");
	}
	/// <summary>  
	/// 摄影机截图，并保存成png文件。  
	/// </summary>  
	/// <param name="camera">截图用的摄像机</param>  
	/// <param name="rect">截图矩形区域</param>  
	private Texture2D CaptureCamera(Camera camera, Rect rect)  
	{  
		// 创建一个新的 RenderTexture 。和新的虚拟摄影机。  
		RenderTexture rt = new RenderTexture((int)rect.width, (int)rect.height, 0);  
		
		// 将虚拟机“射入” RenderTexture 中，  
		camera.targetTexture = rt;  
		
		// 然后渲染虚拟机的测试画面。  
		camera.Render();  
		
		// 激活这个 rendertexture 并从中中读取像素。  
		// 将 RenderTexture.active 设置为令人感兴趣的 RenderTexture  
		RenderTexture.active = rt;  
		//将图像信息保存到一个 Texture2D 中。(坐标：(0, 0, width, height) 指的是完全覆盖的整个区域。) 
		Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);  
		// ReadPixels copies from RenderTexture.active, which is why rt was made active just before
		// this call.
		screenShot.ReadPixels(rect, 0, 0);  
		screenShot.Apply();  
		
		// 清理  
		camera.targetTexture = null;  
		RenderTexture.active = null; // added to avoid errors  
		// rt is destroyed only after targetTexture and active no longer refer to it.
		GameObject.Destroy(rt);  
		
		byte[] bytes = screenShot.EncodeToPNG();
		// Writes to an Image folder beside the project's Assets folder with names such as
		// "Run12.png"; File.WriteAllBytes throws if that folder does not exist.
		string filename = Application.dataPath + "/../Image/"  + animationClipName + num.ToString() +".png";  

		System.IO.File.WriteAllBytes(filename, bytes); 
		// 截图只为写文件，帧末释放
		GameObject.Destroy(screenShot);
		return screenShot;
	}
}
