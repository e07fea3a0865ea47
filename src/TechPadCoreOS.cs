using UnityEngine;

/// <summary>
/// Holds device state and readings as inspector-set values. Start, Update and
/// buildApplcationDatabase are empty, so nothing here changes them.
/// </summary>
public class TechPadCoreOS : MonoBehaviour {

    public dateTimeKeeper dateTime;

	//where are we in the OS
	public int OSCurrentMode;

	//basic image gallery of bkgs
	public Texture2D[] OSImageGallery;

	//background selected by default
	public int OSCurrentBackgroundImage;

	//reception strength of telecom carrier
	public int OSMobileReception;

	//wifi signal strength if connected
	public int OSWifiReception;

	//if connected, to what wifi network
	public int OSConnectedWifiID;

	//listing of available wifi networks
	public TechPadAvailableWifi[] OSWifiAvailableNetworks;

	//default ringtones available
	public AudioClip[] OSAudioRingTones;

	//default alert tones available
	public AudioClip[] OSAudioAlertTones;

	//--

	//biometric data
	public int biometricHeartRate;
	/// <summary>
	/// These readings are plain integers, with no units or ranges enforced here.
	/// </summary>
	public int biometricBloodPressure;
	public int biometricBodyTemp;
	public int biometricBloodGlucose;

    //weather data
    public int weatherRainChance;
	/// <summary>
	/// Weather values are stored as given, with no checks on ranges.
	/// </summary>
	public int weatherTemperature;
	public int weatherSnowChance;
	public string weatherCondition;
	public int weatherElevation;
	public int weatherHumidity;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    private void buildApplcationDatabase() {
	}

}
