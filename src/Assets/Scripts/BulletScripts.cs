using UnityEngine;

public class BulletScripts : MonoBehaviour {
    public Vector3 Target;
    public float speedbullet;
    // Use this for initialization
    void Start() {
        // Removed after half a second even if Target is not reached.
        Destroy(this.gameObject, .5f);
    }

    // Update is called once per frame
    void Update() {
        // Unscaled time keeps the bullet moving when timeScale is slowed or zero.
        transform.position = Vector3.MoveTowards(transform.position, Target, speedbullet * Time.unscaledDeltaTime);
    }
}
