using UnityEngine;

public class HoseJoint : MonoBehaviour
{
	public Transform Follow;
	private Transform tran;
	public int LerpSpeed;
    public float YOffset = 1.8f;
	// Use this for initialization
	void Start ()
	{
		tran = transform;
	}
	
	// Update is called once per frame
	void Update ()
	{
		Vector3 pos = Follow.position;
        pos.y += YOffset;
        // The joint trails Follow, raised by YOffset. A higher LerpSpeed makes it trail more
        // tightly.
        tran.position = Vector3.Lerp(tran.position, pos, Time.deltaTime * LerpSpeed);
		tran.LookAt(Follow, -Vector3.forward);
		// The −90° x turn is applied after LookAt resets the rotation each frame, so it never
		// accumulates.
		tran.Rotate(-90, 0, 0);
	}
}
