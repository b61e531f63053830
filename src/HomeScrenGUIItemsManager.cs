using UnityEngine;

public class HomeScrenGUIItemsManager : GUIItemsManager
{
	public  GameObject[]  objectPrefabArray;
	private GameObject    bg;
	
	void Start()
	{
		Init();
		// The state string guards against spawning the background again when this screen is
		// re-entered.
		if(_screenManager._PersistantObjectState != "BackGround")
		{
			for(int i = 0; i < objectPrefabArray.Length; i ++)
			{
				// Each prefab keeps its own authored position but is spawned with identity
				// rotation.
				bg = Instantiate(objectPrefabArray[i], objectPrefabArray[i].transform.position, Quaternion.identity) 
																												as GameObject;

				_screenManager.AddPersistantObject(bg);
				_screenManager._PersistantObjectState = "BackGround";
			}	
		}
	}
	
	public override void OnSelectedEvent(GUIItem item)
	{
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			if(item.name == "Profun")
			{
			}
		}
	}
	
	public override void OnExitAnimationCompleted()
	{}
	
	public override void OnEntryAnimationCompleted()
	{}
}
