/*
 * On Awake, loads a Spine SkeletonDataAsset from Resources/Spines named by the inspector path plus
 * "_SkeletonData". It then fills in whichever of the animation's data asset, skeleton JSON and
 * atlas are still unset, logging each one it fills.
 */
using UnityEngine;

public class SkeletonReastLoad : MonoBehaviour {
	public string path;
    private SkeletonDataAsset asset;
    private SkeletonDataAsset qiezi;
    private TextAsset viegraffJson;
    private AtlasAsset viegraffAtlas;
    public SkeletonAnimation sanim;

	private void Awake(){

	
        // 组装方式：直接组装
        asset = (SkeletonDataAsset)Resources.Load("Spines/" + path + "_SkeletonData");
        viegraffJson = asset.skeletonJSON;
        viegraffAtlas = asset.atlasAsset;

        // If sanim already has a data asset, the JSON and atlas checks below patch that existing
        // asset rather than the loaded one.
        if (sanim.skeletonDataAsset == null)
        {

            sanim.skeletonDataAsset = asset;
            Debug.LogError("匹配 : skeletonDataAsset");
        }

        if (sanim.skeletonDataAsset.skeletonJSON == null)
        {
            sanim.skeletonDataAsset.skeletonJSON = viegraffJson;
            Debug.LogError("匹配 : skeletonJSON");

        }

        if (sanim.skeletonDataAsset.atlasAsset == null)
        {

            Debug.LogError("匹配 : atlasAsset");
            sanim.skeletonDataAsset.atlasAsset = viegraffAtlas;


        }


	
	}
}
