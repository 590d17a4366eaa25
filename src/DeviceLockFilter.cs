/// <summary>
/// What the game cuts back on a device model (SystemInfo.deviceModel) that cannot take it all.
/// </summary>
[System.Serializable]
public class DeviceLockFilter {
	public string DeviceModel;
	public bool LimitParticles;
}
