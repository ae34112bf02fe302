using UnityEngine;

/// <summary>
/// Settings of one calibration step.
/// </summary>
[System.Serializable]
class CalibrationStep
{
    public ECalibrationStep type = ECalibrationStep.Center;

    public float validationTimeRequired = 1f;

    /// <summary>
    /// The value -1 disables failing for this step, as the calibration states treat it.
    /// </summary>
    public float failTimeLapse = 5f;

    /// <summary>
    /// When this is false, a failure in any later step cannot move back past this step.
    /// </summary>
    public bool canBeReset = true;
}
