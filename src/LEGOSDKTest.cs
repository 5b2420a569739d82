/*
 * A Unity test screen for LEGOSDKFacade. Start restores the endpoint paths from PlayerPrefs and
 * reads the experience from the required handler. OnGUI draws editable fields and one button per
 * facade call on a scaled 1024×768 layout, and Update quits on Escape. Edits take effect only when
 * "Reload endpoint" is pressed.
 */
using UnityEngine;
using Lego.Networking.Core;
using System.Text;
using Ionic.Zlib;

/// <summary>
/// Start reads the experience from this component and the reload button writes it back, so the
/// attribute makes sure the component is present.
/// </summary>
[RequireComponent(typeof(LEGOIDCallbackHandlerExample))]
public class LEGOSDKTest : MonoBehaviour {
	private const string CONFIGURATOR_DEFAULT_PATH 		= "https://accounts.example/r/account2/en-us/services/account/apiconfigservice.ashx?version=2";
	private const string ENDPOINT_CALL_DEFAULT_PATH 	= "https://accounts.example/r/account2/en-us/services/account/apiconfigservice.ashx?version=2";
	private const string ENDPOINT_CONFIG_PATH_KEY 		= "configEndpoint";
	private const string ENDPOINT_CALL_KEY 				= "callEndpoint";
	
	public Texture2D background;
	
	private ScreenDebug debugger;
	private GUIStyle boxStyle;
	
	private LEGOSDKFacade legoSDKFacade;
	private LEGOIDCallbackHandlerExample callbackHandler;
	
	private string endpointTest = "https://accounts.example/r/account2/en-us/services/account/apiconfigservice.ashx?version=2";
	
	private string endpointConfiguratorPath = string.Empty;
	private string endpointCallPath = string.Empty;
	private string experience = string.Empty;
	
	private string webViewTest = "http://www.shop.example";
	
	private void Start() {
		
		debugger = GetComponent<ScreenDebug>();
		// PlayerPrefs.GetString returns an empty string for a missing key, so the empty check
		// below marks a first run.
		endpointConfiguratorPath = PlayerPrefs.GetString(ENDPOINT_CONFIG_PATH_KEY);
		
		if (endpointConfiguratorPath == string.Empty) {
			endpointConfiguratorPath = CONFIGURATOR_DEFAULT_PATH;
			PlayerPrefs.SetString(ENDPOINT_CONFIG_PATH_KEY, CONFIGURATOR_DEFAULT_PATH);
		}
		
		// Unlike the configurator path, a missing call path gets its default without being saved,
		// and endpointTest keeps its initial value.
		endpointCallPath = PlayerPrefs.GetString(ENDPOINT_CALL_KEY);
		
		if (endpointCallPath == string.Empty) {
			endpointCallPath = ENDPOINT_CALL_DEFAULT_PATH;
		}
		else {
			endpointTest = endpointCallPath;
		}
		
		legoSDKFacade = LEGOSDKFacade.Instance;
		
		boxStyle = new GUIStyle();
		boxStyle.normal.textColor = Color.white;
		
		callbackHandler = GetComponent<LEGOIDCallbackHandlerExample>();
        experience = callbackHandler.experience;
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit();
		}
	}
	
	private void OnGUI() {
		// Controls are laid out for a 1024×768 canvas and stretched per axis; at 1280×720, wRatio
		// is 1.25 and hRatio 0.9375, so the aspect ratio is not kept.
		float wRatio = Screen.width / 1024.0f;
		float hRatio = Screen.height / 768.0f;
		
		GUI.matrix = Matrix4x4.TRS (new Vector3 (0, 0, 0), Quaternion.identity, new Vector3 (wRatio, hRatio, 1.0f));
		
		GUI.DrawTexture(new Rect(0,0,1024,768), background);
		
		GUI.Label(new Rect(5, 10, 200, 50), "Config Endpoint");
		// Each GUI pass returns the edited text, so these fields hold pending edits until reload;
		// the limit is 10000 characters here and 25 for the experience.
		endpointConfiguratorPath = GUI.TextArea(new Rect(145, 10, 400, 25), endpointConfiguratorPath, 10000, boxStyle);
		
		GUI.Label(new Rect(5, 45, 200, 50), "Call Endpoint");
		endpointCallPath = GUI.TextArea(new Rect(145, 45, 400, 25), endpointCallPath, 10000, boxStyle);
		
		GUI.Label(new Rect(5, 80, 200, 50), "Experience:");
		experience = GUI.TextField(new Rect(145, 80, 70, 25), experience, 25, boxStyle);
		
		if (GUI.Button(new Rect(5, 140, 150, 50), "Reload endpoint")) {
			// Saves and applies the call path, sets the handler's experience before asking it to
			// apply it, then saves the configurator path and passes it to the facade.
			PlayerPrefs.SetString(ENDPOINT_CALL_KEY, endpointCallPath);
			endpointTest = endpointCallPath;
			
			callbackHandler.experience = experience;
			callbackHandler.SetExperienceAndEndpoint();
			
			PlayerPrefs.SetString(ENDPOINT_CONFIG_PATH_KEY, endpointConfiguratorPath);
			legoSDKFacade.ChangeEndpointConfiguratorURL(endpointConfiguratorPath);
		}
		
		if (GUI.Button(new Rect(5, 200, 150, 50), "Show Login")) {
			legoSDKFacade.LogIn();
		}
		
		if (GUI.Button(new Rect(160, 200, 150, 50), "Show Register")) {
			legoSDKFacade.Register();
		}
		
		if (GUI.Button(new Rect(315, 200, 150, 50), "Show Webview")) {
			legoSDKFacade.PresentGenericWebPage(webViewTest);
		}
		
		if (GUI.Button(new Rect(5, 260, 150, 50), "CurrentUser")) {
			legoSDKFacade.GetCurrentUser();
		}
		
		if (GUI.Button(new Rect(160, 260, 150, 50), "Log out")) {
			legoSDKFacade.LogOutUser();
		}
		
		if (GUI.Button(new Rect(315, 260, 150, 50), "Delete Cookies")) {
			legoSDKFacade.DeleteLEGOCookies();
		}
		
		if (GUI.Button(new Rect(470, 260, 150, 50), "Session ID")) {
			legoSDKFacade.GetSessionID();
		}
		
		if (GUI.Button(new Rect(5, 320, 150, 50), "Call Endpoint")) {
			legoSDKFacade.GetRequest(endpointTest, "application/json");
		}
		if (GUI.Button(new Rect(5, 380, 150, 50), "Get Texts")) {
			legoSDKFacade.GetTexts();
		}
		
		if (GUI.Button(new Rect(5, 440, 150, 50), "Privacy Policy")) {
			legoSDKFacade.PresentPrivacyPolicy(LEGOSDKLegalLanguages.LEGO_enUS);
		}
		if (GUI.Button(new Rect(160, 440, 150, 50), "Cookie Policy")) {
			legoSDKFacade.PresentCookiePolicy(LEGOSDKLegalLanguages.LEGO_enUS);
		}
		if (GUI.Button(new Rect(315, 440, 150, 50), "Terms Of Use")) {
			legoSDKFacade.PresentTermsOfUseInLEGOApps(LEGOSDKLegalLanguages.LEGO_enUS);
		}
		if (GUI.Button(new Rect(470, 440, 150, 50), "Parental Gate")) {
			legoSDKFacade.PresentParentalGate();
		}
		
		// Clear Log
		if (GUI.Button(new Rect(1024 / 2 - 75, 768 - 50, 150, 50), "Clear Log")) {
			// The button is centred: x = 1024 / 2 - 75 = 437 for its 150-unit width, and y = 718
			// puts its 50-unit height at the canvas bottom.
			debugger.ClearLog();
		}
		
		Debug.LogError("The end");
	}

	private void TheRandomTestMethod() {
		// Appends the salt to the text, both as UTF-16 bytes, hashes the result with SHA-512, and
		// posts the text and Base64 hash as a form body. If the asset is missing, the cast yields
		// null and reading text throws.
		string data = (Resources.Load("saveGame21-05-14") as TextAsset).text; 
		Debug.Log(data);
		
		var dataBytes = System.Text.Encoding.Unicode.GetBytes(data);
		var additionalBytes = System.Text.Encoding.Unicode.GetBytes("YOUR_HASH_SALT");
		
		var combinedBytes = new byte[dataBytes.Length+additionalBytes.Length];
		dataBytes.CopyTo(combinedBytes, 0);
		additionalBytes.CopyTo(combinedBytes, dataBytes.Length );

		var hashedData = new System.Security.Cryptography.SHA512Managed().ComputeHash(combinedBytes);
		var dataHash = System.Convert.ToBase64String(hashedData);
		
		// Both values are escaped because Base64 output can contain +, / and =, which have meaning
		// in form encoding.
		var finalBody = "Data=" + WWW.EscapeURL(data) + "&Hash=" + WWW.EscapeURL(dataHash);
		
		LEGOSDKFacade.Instance.GenericPostRequest( "http://www.shop.example/en-us/stateservice/v1/xml", System.Text.Encoding.UTF8.GetBytes(finalBody), "application/x-www-form-urlencoded");
		
	}

}
