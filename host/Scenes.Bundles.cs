// 2_Control's asset bundles, as the scene's AssetBundleControl holds them: the versions are asked from the server
// (reloadVersionNumbersFromServer), the SD atlas bundle's texture goes to its atlas's material, and the charts' bundle
// carries the charts' version;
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
		// The charts' bundle: its version, saved in versions.txt, tells whether the charts are downloaded again.
		assetBundles.bundleList.Add(new AssetBundleItem { name = "CSVCharts", fileName = "CSVCharts" });
		assetBundles.gameObject.AddComponent<UnusedAssetsUnloader>();
	}
}
