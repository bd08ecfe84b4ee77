/*
 * Unity component holding two public integer fields and no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class OrderNumSohittu : MonoBehaviour {
	public int sohimiskerrat=0;
	/// <summary>
	/// Defaults to zero unless set in the Inspector.
	/// </summary>
	public int maximisohimiset;

}
