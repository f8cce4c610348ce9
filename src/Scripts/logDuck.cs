/*
 * Shows the second log half the time, and the third only when the second shows, so a quarter of
 * the time overall.
 */
using UnityEngine;

public class logDuck : MonoBehaviour {

	public GameObject log2;
	public GameObject log3;

	void Start () {

		log2.SetActive(false);
		log3.SetActive(false);

		if (Random.Range(1,3) == 1)
		{
			log2.SetActive(true);
			if (Random.Range(1,3) == 1)
			{
				log3.SetActive(true);
			}
		}
	}

}
