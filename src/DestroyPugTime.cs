/*
 * Hides its object once it has been active for durationTime seconds. The timer resets, so the next
 * activation counts from zero.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DestroyPugTime : MonoBehaviour
{
    public float durationTime;
    public bool reset;

    private float timer;

    private void Awake() {
        reset = false;
        timer = 0;
    }

    private void Update() {
        timer += Time.deltaTime;

        if (timer >= durationTime)
        {
            gameObject.SetActive(false);
            timer = 0;
        }
    }
}
