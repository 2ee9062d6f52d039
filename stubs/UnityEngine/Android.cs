// A stand-in for the game's Android side: the activity and its ad and sign-in SDK.
// Banners are only printed; a sign-in and a video always succeed, answered on the next frame.
namespace UnityEngine {

	public class AndroidJavaObject {

		public void Call(string methodName, params object[] args){
			if(methodName == "showBanner"){
				Console.WriteLine("(the banner shows)");
			}else if(methodName == "closeBanner"){
				Console.WriteLine("(the banner closes)");
			}else if(methodName == "login"){
				UnitySendMessage("SDK", "loginState", "true");
			}else if(methodName == "showVideo"){
				UnitySendMessage("SDK", "videoComplete", "");
			}
		}

		//how the Android side calls into the game
		public static void UnitySendMessage(string gameObject, string methodName, string message){
			Engine.later.Add(() => GameObject.Find(gameObject)?.SendMessage(methodName, message));
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {

		public AndroidJavaClass(string className){
		}

		//only "currentActivity" is asked for
		public T GetStatic<T>(string fieldName){
			return (T)(object)new AndroidJavaObject();
		}
	}
}
