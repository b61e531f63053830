/*
 * Serializable in-app item record; name, cost and coins are all strings.
 */
using UnityEngine;

[System.Serializable]
public class InAppHandler 
{

	public string 		                 _strName;
	public string		                 _Cost;
	public string		                 _Coins;
	
}
