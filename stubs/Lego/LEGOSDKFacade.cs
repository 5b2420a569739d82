// Stand-in for the sign-in SDK (a sign-in service is not rebuilt): each call prints itself and its
// arguments; no user is ever signed in. The configurator URL given is kept.
using UnityEngine;

namespace Lego.Networking.Core
{
	public enum LEGOSDKLegalLanguages
	{
		LEGO_enUS
	}

	public class LEGOSDKFacade
	{
		private static LEGOSDKFacade _instance;

		public static LEGOSDKFacade Instance
		{
			get
			{
				if (_instance == null) { _instance = new LEGOSDKFacade(); }
				return _instance;
			}
		}

		public string EndpointConfiguratorURL { get; private set; }

		private void Call(string method, params object[] args)
		{
			Debug.Log("LEGOSDK " + method + "(" + string.Join(", ", args) + ")");
		}

		public void ChangeEndpointConfiguratorURL(string url)
		{
			EndpointConfiguratorURL = url;
			Call("ChangeEndpointConfiguratorURL", url);
		}

		public void LogIn() { Call("LogIn"); }
		public void Register() { Call("Register"); }
		public void PresentGenericWebPage(string url) { Call("PresentGenericWebPage", url); }
		public void GetCurrentUser() { Call("GetCurrentUser", "no user signed in"); }
		public void LogOutUser() { Call("LogOutUser"); }
		public void DeleteLEGOCookies() { Call("DeleteLEGOCookies"); }
		public void GetSessionID() { Call("GetSessionID", "no session"); }
		public void GetRequest(string url, string contentType) { Call("GetRequest", url, contentType); }
		public void GenericPostRequest(string url, byte[] body, string contentType) { Call("GenericPostRequest", url, body.Length + " bytes", contentType); }
		public void GetTexts() { Call("GetTexts"); }
		public void PresentPrivacyPolicy(LEGOSDKLegalLanguages language) { Call("PresentPrivacyPolicy", language); }
		public void PresentCookiePolicy(LEGOSDKLegalLanguages language) { Call("PresentCookiePolicy", language); }
		public void PresentTermsOfUseInLEGOApps(LEGOSDKLegalLanguages language) { Call("PresentTermsOfUseInLEGOApps", language); }
		public void PresentParentalGate() { Call("PresentParentalGate"); }
	}

	/// <summary>The SDK's sample callback handler: hands the experience on to the SDK.</summary>
	public class LEGOIDCallbackHandlerExample : MonoBehaviour
	{
		public string experience = "";

		public void SetExperienceAndEndpoint() { Debug.Log("LEGOSDK SetExperience(" + experience + ")"); }
	}
}
