// 2_Control's asset bundles, as the scene's AssetBundleControl holds them: the versions are asked from the server
// (reloadVersionNumbersFromServer), and the SD atlas bundle's texture goes to its atlas's material;
// beside it, for the session, the unloader that frees unused assets every half hour.
using UnityEngine;

public static partial class Scenes
{
	static void AssetBundles(AssetBundleControl assetBundles)
	{
		assetBundles.reloadVersionNumbersFromServer = true;
		exAtlas atlas = ScriptableObject.CreateInstance<exAtlas>();
		atlas.name = "FurnitureIcons";
		AssetBundleAssetItem texture = new AssetBundleAssetItem { fileName = "FurnitureIconsSD", itemType = AssetBundleAssetItemType.Texture2D,
			targetTexture2DMaterial = new Material(Shader.Find("Unlit/Transparent")) { name = "FurnitureIcons" }, targetTexture2DAtlas = atlas };
		AssetBundleItem bundle = new AssetBundleItem { name = "AtlasesSD", fileName = "AtlasesSD", quality = AssetBundleQuality.SD };
		bundle.assets.Add(texture);
		assetBundles.bundleList.Add(bundle);
		assetBundles.gameObject.AddComponent<UnusedAssetsUnloader>();
	}
}
