/*
 * Starts the linked row's download on click unless that row is already downloading.
 */
using UnityEngine;

public class AssetRowToggleButtnScript : MonoBehaviour
{
    public AssetRowScript asset;

    void OnClick()
    {
        if (!asset.downloading)
        {
            asset.goDownloadAssetFiles();    
        }
                
    }

    // Use this for initialization
    void Start()
    {

    }
}
