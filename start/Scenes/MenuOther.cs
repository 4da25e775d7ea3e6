/*
 * The menu's other panel (Prefabs/Panel_Other, built on first use): the settings (music and sound
 * volume, the password, bag and friend-list expansion) and the social screen (friends, friend
 * requests, search by id), whose buttons share the settings' main panel.
 */
using UnityEngine;
using static SceneKit;

public static partial class Scenes
{
	[Prefab("Prefabs/Panel_Other")]
	static GameObject PanelOther()
	{
		GameObject panel = Obj("Panel_Other");
		UIMenu_Other other = Obj("UIMenu_Other", panel.transform).AddComponent<UIMenu_Other>();
		UIMenu_Social social = Obj("UIMenu_Social", panel.transform).AddComponent<UIMenu_Social>();
		SocialManager friends = Obj("SocialManager", panel.transform).AddComponent<SocialManager>();

		// The main panel: the settings and the social entries.
		other.Root_DefaultPanel = social.obj_DefaultPlane = Obj("Root_DefaultPanel", panel.transform);
		Transform main = other.Root_DefaultPanel.transform;
		Button("Button_Music", main, other, "Invoke_Music");
		Button("Button_AccountBinding", main, other, "Invok_AccountBinding");
		Button("Button_ExpandPackage", main, other, "Invoke_ExpandPackage");
		Button("Button_ExpandFriend", main, other, "Invoke_ExpandFriend");
		Button("Button_MyFriend", main, social, "Invoke_EnterMyFriend");
		Button("Button_SearchFriend", main, social, "Invoke_EnterSearchFriend");
		GameObject requests = Button("Button_FriendRequest", main, social, "Invoke_EnterRequestFriend").gameObject;
		FieldsUnder(social, requests.transform, "friendRequestCounts");

		other.obj_BackBtn = Button("Button_Back", panel.transform, other, "Invoke_Back").gameObject;

		// Music and sound: a slider each, stepped by the + and - buttons.
		other.Root_Music = Obj("Root_Music", panel.transform);
		FieldsUnder(other, other.Root_Music.transform, "slider_MusicVolum", "slider_AudioVolum");
		Button("Button_MusicAdd", other.Root_Music.transform, other, "Invoke_Music_Add");
		Button("Button_MusicReduce", other.Root_Music.transform, other, "Invoke_Music_Reduce");
		Button("Button_AudioAdd", other.Root_Music.transform, other, "Invoke_Audio_Add");
		Button("Button_AudioReduce", other.Root_Music.transform, other, "Invoke_Audio_Reduce");

		// The password: the current one and a field for the new one.
		other.Root_AccountBinding = Obj("Root_AccountBinding", panel.transform);
		FieldsUnder(other, other.Root_AccountBinding.transform, "old_Pwd", "new_Pwd");
		other.new_Pwd.gameObject.AddComponent<UITextField>();
		Button("Button_ChangePwd", other.Root_AccountBinding.transform, other, "Invoke_ChangePwd");

		// Bag or friend-list expansion (the panel sets which the confirm button expands).
		other.Root_Expand = Obj("Root_Expand", panel.transform);
		FieldsUnder(other, other.Root_Expand.transform, "expand_Line1", "expand_Line2", "expand_Line3");
		other.expandBtn = Button("Button_SureExpand", other.Root_Expand.transform, other, "Invoke_SureToExpandCapacity", "0");
		Button("Button_CancelExpand", other.Root_Expand.transform, other, "Invoke_CancelExpand");
		Fill(other);

		// The social screens.
		social.obj_Back = Button("Button_Back", panel.transform, social, "Invoke_Back").gameObject;
		social.obj_MyFriend = Obj("obj_MyFriend", panel.transform);
		FieldsUnder(social, social.obj_MyFriend.transform, "text_NoneFriends");
		FieldsUnder(friends, social.obj_MyFriend.transform, "text_friendCounts");
		Button("Button_DeleteFriend", social.obj_MyFriend.transform, friends, "Invoke_DeleteMyFriend");

		social.obj_FriendSearch = Obj("obj_FriendSearch", panel.transform);
		FieldsUnder(social, social.obj_FriendSearch.transform, "text_MyID");
		FieldsUnder(friends, social.obj_FriendSearch.transform, "textField_FriendID", "title_InputTipsBG");
		Button("Button_Search", social.obj_FriendSearch.transform, friends, "Invoke_SearchFriend");

		social.obj_SearchInfo = Obj("obj_SearchInfo", panel.transform);
		FieldsUnder(friends, social.obj_SearchInfo.transform, "obj_SearchFriend", "text_OwnFriend");
		Transform invite = friends.obj_SearchFriend.transform;
		FieldsUnder(friends, Button("Button_AddFriend", invite, friends, "Invoke_AddFriend").transform, "title_AddFriend");
		FieldsUnder(friends, Button("Button_CancelSearch", invite, friends, "Invoke_CancelSearch").transform, "title_refuseFriend");

		social.obj_FriendRequest = Obj("obj_FriendRequest", panel.transform);
		FieldsUnder(social, social.obj_FriendRequest.transform, "text_NoneFriendRequest");

		// A request's weapon, with accept and refuse.
		social.obj_DetailInfo = Obj("obj_DetailInfo", panel.transform);
		social.obj_HandleRequest = Obj("obj_HandleRequest", social.obj_DetailInfo.transform);
		Button("Button_AgreeRequest", social.obj_HandleRequest.transform, friends, "Invoke_AgreeFriendRequest");
		Button("Button_RefuseRequest", social.obj_HandleRequest.transform, friends, "Invoke_RefuseFriendRequest");
		Fill(social);
		Fill(friends);
		return panel;
	}
}
