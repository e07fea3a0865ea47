using UnityEngine;

/// <summary>
/// One network entry, as listed in TechPadCoreOS.OSWifiAvailableNetworks.
/// </summary>
public class TechPadAvailableWifi : MonoBehaviour {

	//main data
	public string wifiName;
	public string wifiPassword;

	//security type
	public int securityType;
}
