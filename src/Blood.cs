/*
 * Gives each blood splat a random sprite from the array and a random spin around z.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class Blood : MonoBehaviour
{
	[SerializeField] private Sprite[] blood;

    private void Start()
    {
	    GetComponent<SpriteRenderer>().sprite = blood[Random.Range(0, blood.Length)];
	    transform.localEulerAngles = new Vector3(0, 0, Random.Range(0f, 360f));
    }
}
