// The localizing parts a popup prefab holds on its labels: a TextMeshLocalize field of a popup sits
// on the TextMesh it localizes (it reads GetComponent<TextMesh>()), not on a blank object of its own.
// A fixed label (a title or caption no code writes) shows its LocalizationChart key through its
// TextMeshLocalize, in the game's language.
using System;
using System.Reflection;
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

	/// <summary>Popup name, its fixed label's TextMesh field, the key the label shows.</summary>
	static readonly string[,] FixedLabelKeys =
	{
		{ "MM_Existing_User", "titleLabel", LocalizationDefIds.C_SELECT_ACCOUNT_TYPE }, { "MM_Switch_User", "titleLabel", LocalizationDefIds.C_SELECT_USER_TITLE },
		{ "Warning", "titleLabel", LocalizationDefIds.C_WARNING }, { "YesNo_Dialog", "titleLabel", LocalizationDefIds.C_PROMPT_ARE_YOU_SURE },
		{ "Screenshot", "titleLabel", LocalizationDefIds.C_SOCIAL_SHARE_SCREENSHOT }, { "Settings_Account_Android", "titleLabel", LocalizationDefIds.C_SETTINGS_MY_ACCOUNT },
		{ "Settings", "titleLabel", LocalizationDefIds.C_SETTINGS_TITLE }, { "Feedback", "titleLabel", LocalizationDefIds.C_FEEDBACK_TITLE },
		{ "Object_Bunny", "descriptionLabel", LocalizationDefIds.C_COMMON_DESCRIPTION }, { "Bunny_Card", "descriptionLabel", LocalizationDefIds.C_COMMON_DESCRIPTION },
		{ "ModeBar_Digging", "titleLabel", LocalizationDefIds.C_MODE_DIG_TITLE }, { "ModeBar_Dig", "titleLabel", LocalizationDefIds.C_MODE_DIG_TITLE },
		{ "ModeBar_Filling", "titleLabel", LocalizationDefIds.C_MODE_FILL_TITLE }, { "ModeBar_Paint", "titleLabel", LocalizationDefIds.C_MODE_DECORATION_TITLE },
		{ "Bunny_Birth", "titleLabel", LocalizationDefIds.C_BREED_ANNOUNCEMENT }, { "Quest_Log", "titleLabel", LocalizationDefIds.C_QUEST_MY_GOALS },
		{ "Bug_Log", "titleLabel", LocalizationDefIds.C_BUG_COLLECTION_TITLE }, { "Daily_Bonus", "titleLabel", LocalizationDefIds.C_DAILY_BONUS_TITLE },
		{ "Gift", "titleLabel", LocalizationDefIds.C_GIFT_NEW }, { "Gift_From_Friend", "titleLabel", LocalizationDefIds.C_GIFT_RECEIVED },
		{ "Buddy_List", "titleLabel", LocalizationDefIds.C_SOCIAL_BUDDY_LIST }, { "Buddy_List_Offline", "titleLabel", LocalizationDefIds.C_SOCIAL_BUDDY_LIST },
		{ "Star_Gift_To_Share", "titleLabel", LocalizationDefIds.C_GIFT_SHARE_TITLE }, { "Shop", "titleLabel", LocalizationDefIds.C_STORE_CATEGORY_MARKETPLACE },
		{ "Bunny_Collection", "titleLabel", LocalizationDefIds.C_BUNNY_COLLECTION_TITLE }, { "Collections", "titleLabel", LocalizationDefIds.C_MODE_COLLECTIONS_TITLE },
		{ "Store_Buy_Item", "labelInfo", LocalizationDefIds.C_STORE_SHOW_INFO },
	};

	/// <summary>Before the popup's blanks: each localized label with its TextMeshLocalize, each fixed label with its key; a dialog's
	/// text wraps at the width YesNo_Dialog keeps (Popup_YesNo_Dialog.wordWrapWidth), whole lines; an OK dialog's button and a
	/// description's hide button hold their captions.</summary>
	static Popup LocalizedLabels(Popup popup)
	{
		Type type = popup.GetType();
		for (int i = 0; i < LocalizedLabelFields.GetLength(0); i++)
		{
			if (type.Name != LocalizedLabelFields[i, 0]) continue;
			type.GetField(LocalizedLabelFields[i, 1]).SetValue(popup, Label(popup, LocalizedLabelFields[i, 2]).gameObject.AddComponent<TextMeshLocalize>());
		}
		for (int i = 0; i < FixedLabelKeys.GetLength(0); i++)
			if (popup.name == FixedLabelKeys[i, 0]) Localized(Label(popup, FixedLabelKeys[i, 1]), FixedLabelKeys[i, 2]);
		if (popup is Popup_OK_Dialog)
		{
			((Popup_OK_Dialog)popup).wordWrapWidth = 600;
			((Popup_OK_Dialog)popup).buttonText = "OK"; // the caption Exit_Popup puts back
		}
		if (popup is Popup_Description)
		{
			Popup_Description description = (Popup_Description)popup;
			description.wordWrapWidth = 600;
			description.hideButton = Placeholders.Blank<GameObject>(popup.gameObject, "hideButton");
			Localized(Placeholders.Blank<TextMesh>(description.hideButton, "label"), LocalizationDefIds.C_COMMON_CLOSE);
		}
		return popup;
	}

	/// <summary>The popup's TextMesh in that field, a blank one if the field holds none.</summary>
	static TextMesh Label(Popup popup, string field)
	{
		FieldInfo f = popup.GetType().GetField(field);
		TextMesh label = (TextMesh)f.GetValue(popup) ?? Placeholders.Blank<TextMesh>(popup.gameObject, field);
		f.SetValue(popup, label);
		return label;
	}

	/// <summary>The label shows the key's LocalizationChart text: its TextMeshLocalize (added if it has none) holds the key.</summary>
	static void Localized(TextMesh label, string key)
	{
		(label.GetComponent<TextMeshLocalize>() ?? label.gameObject.AddComponent<TextMeshLocalize>()).key = key;
	}
}
