/*
 * Serializable shop record holding a train's name, cost, ownership flag and lvlNeed.
 */
using UnityEngine; 

[System.Serializable] 
public class TrainShopItem 
{ 
	[SerializeField] 
	public string name; 
	[SerializeField] 
	public float cost; 
	[SerializeField] 
	public bool isOwn; 
	[SerializeField] 
	public int lvlNeed; 
}
