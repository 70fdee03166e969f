using UnityEngine;
using System.Collections;

/// <summary>
/// Mid loading.
/// </summary>
public class MidLoading : MonoBehaviour {

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		StartCoroutine(Loading_LoadAsynch());
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	/// <summary>
	/// Loading_s the load asynch.
	/// </summary>
	/// <returns>The load asynch.</returns>
	private IEnumerator Loading_LoadAsynch() {
		// OptionController.LevelToLoad must hold the target scene name before this scene starts.
		AsyncOperation async = Application.LoadLevelAsync(OptionController.LevelToLoad);
		async.priority = 1;
		
		// Yields one frame per pass until the scene has finished loading.
		while (!async.isDone){
			yield return false;
		}
		yield return true;
	}
}
