using UnityEngine;

/// <summary>
/// One cell's jewel: its colour and bonus.
/// </summary>
public class Jewel : MonoBehaviour {

	public int _iType;
	public int _iBonus;

	public void setBombByBonus(int _iNewBonus, bool _bHappyMoment){
		_iBonus = _iNewBonus;
	}
}
