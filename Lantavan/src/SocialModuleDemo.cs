/*
 * Unity UI behaviour whose public methods drive a SocialNetwork built over a Facebook wrapper and
 * show the results in its Text and Image fields. Each call hands over a callback; the two fetch
 * callbacks store their lists in _friends and invFriends, which ProfilePic and Request read later,
 * so those fetches have to finish first. PostPhoto captures the screen in a coroutine and posts it
 * as PNG bytes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SocialModule;
using UnityEngine;
using UnityEngine.UI;

public class SocialModuleDemo : MonoBehaviour
{
	public Text init;
	public Text loggedIn;
	public Text userInfo;
	public Text friend;
	public Text invFriend;
	public InputField field;
	public Image image;

	public void Init()
	{
		network.Init(
			result =>
			{
				init.text = "init: " + network.Initialised;
			}
		);
	}

	public void LogIn()
	{
		network.Login(
			(result, user) =>
			{
				loggedIn.text = network.IsLoggedIn.ToString();
				userInfo.text = "user info: " + network.UserId + " " + network.User.Name;
			}
		);
	}

	public void ProfilePic()
	{
		// Looks up the id typed into the field; when GetFriend returns null, it falls back to the
		// first invitable friend.
		ISocialUser user = network.GetFriend(field.text);
		
		if (user == null)
		{
			user = invFriends[0];
		}
	
				
		network.RetrieveProfilePicture(user, (result, texture) =>
		{
			Debug.Log("Result: " + result.error);
			image.sprite = SpriteTools.SpriteFromTexture(texture);
		});
	
	}

	public void FetchFriends()
	{
		network.RetrieveFriends((result, friends) =>
		{
			Debug.Log("Result: " + result.error);


			// On failure the stored list and the label stay as they were.
			if (!result.Succeeded)
			{
				return;
			}

			_friends = friends;
			
			if (friends.Count > 0)
			{
				friend.text = string.Format("Friend: {0} {1}", friends[0].Id, friends[0].Name);
			}
		}, false);
	}

	public void FetchInvFriends()
	{
		network.RetrieveInvitableFriends((result, friends) =>
		{
			Debug.Log("Result: " + result.error);
			
			if (!result.Succeeded)
			{
				return;
			}
			
			invFriends = friends;
			

			if (friends.Count > 0)
			{
				invFriend.text = string.Format("Friend: {0} {1} {2}", friends[0].Id, friends[0].Name, friends[0].Link);
			}

		});
	}

	public void Post()
	{
		network.Post(network.UserId, "https://www.test.com/", "doot doot",
		result =>
		{
			Debug.Log ("error: " + result.error);
		});
	}

	public void PostPhoto()
	{
		StartCoroutine(TakeScreenshot());
	}

	IEnumerator TakeScreenshot()
	{
		// ReadPixels has to run after the frame is rendered, so the capture waits for the end of
		// the frame.
		yield return new WaitForEndOfFrame();

		var texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		texture.Apply();

		yield return null;

		byte[] bytes = texture.EncodeToPNG();

		network.PostPhoto(network.UserId, bytes, "screenie", "test",
		result =>
		{
			Debug.Log ("error: " + result.error);
		});

		// The PNG bytes are already encoded, so the texture can be destroyed after the post call.
		DestroyObject(texture);
	}
	
	public void Request()
	{
		// Relies on FetchFriends having stored a non-empty list.
		network.SendRequest(_friends[0].Id, "woodhouse needs you help", "Help!",
			(result, sent) =>
			{
				Debug.Log("result: " + result.error + "sent: " + sent);
			});
	}


	static Action<Result> cbs;
	static Action<Result, bool> cbt;


	List<ISocialUser> invFriends;
	List<ISocialUser> _friends;
	
	
	SocialNetwork network = new SocialNetwork(new SocialModule.Network.FacebookWrapper());
}
