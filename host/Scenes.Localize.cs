// The localizing parts a popup prefab holds on its labels: a TextMeshLocalize field of a popup sits
// on the TextMesh it localizes (it reads GetComponent<TextMesh>()), not on a blank object of its own.
using System;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>Popup class, its TextMeshLocalize field, the TextMesh field it sits on.</summary>
	static readonly string[,] LocalizedLabelFields =
	{
		{ "Popup_OK_Dialog", "localizedTitle", "titleLabel" },
		{ "Popup_Star_Gift_To_Share", "localizedTitle", "titleLabel" }, { "Popup_Star_Gift_To_Share", "localizedText", "labelDescription" },
		{ "Popup_Store_Buy_Item", "labelInfoLocalize", "labelInfo" },
	};

	/// <summary>Before the popup's blanks: each localized label with its TextMeshLocalize.</summary>
	static void LocalizedLabels(Popup popup)
	{
		Type type = popup.GetType();
		for (int i = 0; i < LocalizedLabelFields.GetLength(0); i++)
		{
			if (type.Name != LocalizedLabelFields[i, 0]) continue;
			TextMesh label = (TextMesh)type.GetField(LocalizedLabelFields[i, 2]).GetValue(popup)
				?? Placeholders.Blank<TextMesh>(popup.gameObject, LocalizedLabelFields[i, 2]);
			type.GetField(LocalizedLabelFields[i, 2]).SetValue(popup, label);
			type.GetField(LocalizedLabelFields[i, 1]).SetValue(popup, label.gameObject.AddComponent<TextMeshLocalize>());
		}
	}
}
