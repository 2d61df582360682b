/*
 * Moves a cloud rightward at a random speed each frame until its x position reaches 4. It then
 * raises an event so its owner can recycle it.
 */
using UnityEngine;
using System.Collections;

public class Cloud : MonoBehaviour {
    public delegate void OnCloudExitedWindowEventHandler(GameObject cloud);
    public event OnCloudExitedWindowEventHandler OnCloudExitedWindow;

    private Transform _transform;
    private float _speed;

    void Awake() {
        _transform = GetComponent<Transform>();
	    // Speed is picked once per instance in Awake, so a reused cloud keeps its speed, while
	    // OnEnable restarts the movement.
	    _speed = Random.Range(0.05f, 0.1f);
    }

    void OnEnable() {
        StartCoroutine(MoveForward());
    }

    private IEnumerator MoveForward() {
        while(_transform.position.x < 4) {
            _transform.Translate(new Vector2(_speed * Time.deltaTime, 0));
            yield return null;
        }
        if(OnCloudExitedWindow != null) {
            OnCloudExitedWindow(this.gameObject);
        }
    }
}
