/*
 * Unity component with a zero counter and an empty per-frame Update.
 */
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;


public class TakeScreenshot : MonoBehaviour 
{
	int screenshotCount=0;

	void Update() 
	{
	}
}
