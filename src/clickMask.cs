/*
 * Empty component: its Awake, Update and OnClick do nothing.
 */
using UnityEngine;

public class ClickMask : MonoBehaviour
{
	void Awake()
	{

	}

	void Update()
	{


	}

	void OnClick()
	{
	}

}
