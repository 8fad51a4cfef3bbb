/*
 * Every 5 seconds, after a 1-second delay, checks whether the status is "Conected" and requests
 * the game config; tryLoad makes the request happen only once.
 */
using UnityEngine;
using Models;
using DRADELOR.JSON;
using Manager;

public class preLoader : MonoBehaviour {
	
	bool tryLoad = false;
	
	void Start()
    {
        InvokeRepeating("TryLoadConfig", 1f, 5f);
	}

    void TryLoadConfig() {
        if ((ServerInit.photonServer.Status == "Conected") && (!tryLoad))
        {
            tryLoad = true;
            ConfigManager.GetGameConfigFromServer();
        }
    }
}
