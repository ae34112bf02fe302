using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(BoxCollider2D))]

public class Test_2dPhysic : MonoBehaviour {

	public Rigidbody2D rb;

	// Use this for initialization
	void Start () {
		rb = GetComponent<Rigidbody2D>();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.F))
			ApplyForce();
	}

	void ApplyForce()
	{
		// An impulse of 10 along the object's local left, applied on each F press.
		rb.AddForce(-transform.right*10,ForceMode2D.Impulse);
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		Debug.Log("OnTriggerEnter2D "+other.name);
	}
}
