using UnityEngine;

// Shakes the main camera: a random offset up to the given strength that fades out over the duration.
public class CameraShake : MonoBehaviour
{
    private Vector3 strength;
    private Vector3 offset;
    private float duration;
    private float timeLeft;

    public static void Shake(Vector3 strength, float duration)
    {
        Camera camera = Camera.main;
        if (camera == null || strength == Vector3.zero || duration <= 0)
        {
            return;
        }
        CameraShake shake = camera.GetComponent<CameraShake>();
        if (shake == null)
        {
            shake = camera.gameObject.AddComponent<CameraShake>();
        }
        shake.strength = strength;
        shake.duration = shake.timeLeft = duration;
    }

    void LateUpdate()
    {
        transform.localPosition -= offset;
        offset = Vector3.zero;
        if (timeLeft <= 0)
        {
            return;
        }
        timeLeft -= Time.deltaTime;
        float fade = Mathf.Clamp01(timeLeft / duration);
        offset = new Vector3(Random.Range(-1f, 1f) * strength.x, Random.Range(-1f, 1f) * strength.y, 0) * fade;
        transform.localPosition += offset;
    }
}
