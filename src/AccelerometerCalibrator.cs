using UnityEngine;

/// <summary>
/// Tilt input measured against the sideways tilt the device had at the first reading.
/// </summary>
public class AccelerometerCalibrator {

    private static bool calibrated;
    private static Vector3 calibration;

    /// <summary>
    /// The current acceleration with the first reading's x taken off; y and z are as read.
    /// </summary>
    public static Vector3 CalliberatedInput
    {
        get
        {
            Vector3 raw = Input.acceleration;
            if (!calibrated)
            {
                calibration = raw;
                calibrated = true;
            }
            return new Vector3(raw.x - calibration.x, raw.y, raw.z);
        }
    }
}
