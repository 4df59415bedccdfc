using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Prova : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Test());
    }

    IEnumerator Test()
    {
        // Waits two seconds, then triggers each of the four vibration indices in turn with half a
        // second between them.
        yield return new WaitForSeconds(2);
        for (int i = 0; i < 4; i++)
        {
            yield return VibrationManager.vibrationManager.SetVibration(i);
            yield return new WaitForSeconds(0.5f);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
