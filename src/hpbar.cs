/*
 * Shows a health fraction by scaling the child named bar along x, where 1 is full and 0.5 is half.
 */
using UnityEngine;

public class hpbar : MonoBehaviour
{
	private Transform bar;
    void Start()
    {
        bar = transform.Find("bar");
    }
    public void SetSize(float sizeNormalized)
    {
	    bar.localScale = new Vector3(sizeNormalized, bar.localScale.y, bar.localScale.z);
    }
}
