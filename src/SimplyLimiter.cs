using UnityEngine;

/// <summary>
/// Picks the filter of the device the game runs on, by its model, else the default one.
/// </summary>
public class SimplyLimiter : SingleBehaviour<SimplyLimiter> {
	public DeviceLockFilter DefaultFilter = new DeviceLockFilter();
	public DeviceLockFilter[] Filters = new DeviceLockFilter[0];

	public DeviceLockFilter CurrentDeviceLockFilter {
		get {
			foreach(DeviceLockFilter filter in Filters) {
				if(filter.DeviceModel == SystemInfo.deviceModel)
					return filter;
			}
			return DefaultFilter;
		}
	}
}
