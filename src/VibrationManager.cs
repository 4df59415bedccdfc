using System.Collections;
using Rewired;
using UnityEngine;

public class VibrationManager : MonoBehaviour
{
    public static VibrationManager vibrationManager;

    /// <summary>
    /// The motor level of each index that SetVibration takes, from light to strong.
    /// </summary>
    public float[] vibrationLevels = { 0.25f, 0.5f, 0.75f, 1f };
    public float vibrationTime = 0.5f;

    private void Awake()
    {
        vibrationManager = this;
    }

    /// <summary>
    /// Vibrates player 0's pad at the level of that index for vibrationTime and waits it out.
    /// </summary>
    public IEnumerator SetVibration(int index)
    {
        ReInput.players.GetPlayer(0).SetVibration(0, vibrationLevels[index], vibrationTime);
        yield return new WaitForSeconds(vibrationTime);
    }
}
