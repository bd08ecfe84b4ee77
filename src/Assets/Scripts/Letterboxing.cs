/*
 * Keeps the main camera's viewport at 16:9 by adding bars before each cull. It also handles the
 * Android Backspace or Escape key by asking a native plugin whether to exit. The plugin replies
 * later by calling ExitResult on this object by name. That reply either quits at once or opens a
 * dialog whose positive button quits.
 */
using UnityEngine;
using System.Runtime.InteropServices;

// Use this to make sure the Camera component
// is attached when attaching the script in the inspector.
[RequireComponent(typeof(Camera))]
public class Letterboxing : MonoBehaviour {


	private const float KEEP_ASPECT  = 1.77777778f;    // 16.0/9.0

	[DllImport("gangaOnlineUnityHelper")]	
	static extern void exit(System.IntPtr context, string gameObject, string listener);

	void Update() {
		if(Input.GetKeyDown(KeyCode.Backspace) || Input.GetKeyDown(KeyCode.Escape)) {
			using(AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				//在这里获取的Activity并不是一个具体的对象，它的真正类型取决于游戏运行时是哪个Activity在调用jar包，也就是说Activity可以根据具体情况来切换成任意类型
				using(AndroidJavaObject jo = up.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					Debug.Log("=========this is  letterboxing  exit========and game object =="+this.gameObject.name);
					// The game object name and "ExitResult" tell the native side which object and
					// method should receive its reply.
					exit(jo.GetRawObject(),this.gameObject.name, "ExitResult");
				}
			}
		}

	}
	public void ExitResult(string result){
		Debug.Log("------------ExitResult=" + result);
		// Expects JSON with string fields "result" and "data". Code "0" quits only when data is
		// "true", code "1" opens the confirm dialog, and any other code does nothing.
		SFJSONObject jsonObject = new SFJSONObject (result);
		string code =(string)jsonObject.get ("result");
		string data =(string)jsonObject.get ("data");
		if ("0" == code){
			if (data.Equals ("true")) {
				Application.Quit ();		
			}
		} else if ("1" == code) {

			AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = up.GetStatic<AndroidJavaObject>("currentActivity");

			DialogOnClickListener positivelistener = new DialogOnClickListener();//获取监听器对象
			positivelistener.onClickDelegate = onConfirm;//将回调函数和监听器绑定

			DialogOnClickListener negativelistener = new DialogOnClickListener();//获取监听器对象
			negativelistener.onClickDelegate = onCancel;//将回调函数和监听器绑定

			AlertDialog dialog = new AlertDialog (jo);
			dialog.setTitle ("退出游戏");
			dialog.setMessage ("确定退出游戏?"); 
			dialog.setPositiveButton ("退出", positivelistener);
			dialog.setNegativeButton ("取消", negativelistener);
			dialog.create ();
			dialog.show ();
			jo.Dispose ();
			up.Dispose ();
		}

	}

	private void onConfirm(AndroidJavaObject dialog, int which)
	{
		Application.Quit ();		
	}

	private void onCancel(AndroidJavaObject dialog, int which){
	}


	void OnPreCull() {



		// On screens exactly 2220 pixels wide, the Collectibles anchor is forced to (-198, -26).
		// It is written only when x differs.
		if (Screen.width == 2220 && GameObject.Find ("Collectibles") ) 
		{
			GameObject collesses = GameObject.Find ("Collectibles");
			if(collesses.GetComponent<RectTransform>())
			{

				if (collesses.GetComponent<RectTransform> ().anchoredPosition.x != -198) {
				collesses.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (-198, -26);
				
				}
			}
		}


		// Examples: 1024x768 gives aspect 1.333 and scaleheight 0.25, so the viewport starts at y
		// 0.125 with height 0.75. 2220x1080 gives aspect about 2.056 and a negative scaleheight,
		// so scalewidth is about 0.865 and x about 0.068.
		float windowaspect = (float)Screen.width / (float)Screen.height;
		// current viewport height should be scaled by this amount
		float scaleheight = 1.0f - windowaspect / KEEP_ASPECT;
		
		if (scaleheight < 0) { // wider than 16:9: pillarbox
			float scalewidth = KEEP_ASPECT / windowaspect;
			Camera.main.rect = new Rect((1.0f - scalewidth) / 2.0f, 0, scalewidth, 1.0f);
			return;
		}
		Camera.main.rect = new Rect(0,scaleheight / 2.0f,1.0f,1.0f - scaleheight); // x, y, width, height
	}
}
