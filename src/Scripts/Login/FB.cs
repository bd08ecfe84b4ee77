/*
 * Offers a static LogIn that gets the current Android activity through UnityPlayer and passes its
 * raw pointer to a native login call with the parameter "Login". The static IsLoggedIn and
 * IsInitialized flags are exposed for other code.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.UI;

namespace Login
{
		public class FB : MonoBehaviour
		{
				public static bool IsLoggedIn = false;
				/// <summary>
				/// Each native entry point takes the activity pointer as an IntPtr. Of these, LogIn
				/// calls only login.
				/// </summary>
				[DllImport ("gangaOnlineUnityHelper")]
				private static extern void login (System.IntPtr context, string customParams);
				[DllImport ("gangaOnlineUnityHelper")]
				private static extern void logout (System.IntPtr context, string customParams);
				[DllImport ("gangaOnlineUnityHelper")]
				private static extern void exit (System.IntPtr context, string gameObject, string listener);
				[DllImport ("gangaOnlineUnityHelper")]
				private static extern void setLoginListener (System.IntPtr context, string gameObject, string listener);
				 public static bool IsInitialized { get; internal set; }
				/// <summary>
				/// This is an instance field, not static, and Awake sets it to this component.
				/// </summary>
				public FB instance;

				void Awake () {
						instance = this;
				}
		
			public static void LogIn ()
			{   
				// Both Java handles are disposed when the call returns.
				using (AndroidJavaClass pluginClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
						using (var activityObj = pluginClass.GetStatic<AndroidJavaObject> ("currentActivity")) {
								Debug.Log ("FB.cs   login");
								login (activityObj.GetRawObject (), "Login");
						}
				}
			}
			
			public static void LogOut ()
			{
			}

			public static void Exit ()
			{   
			}

			public static void SetLoginListener ()
			{
			}
		}
}
