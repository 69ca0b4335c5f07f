// Stand-in for 2D Toolkit (tk2d): sprites keep their id, colour and scale; animations last a fixed short time; no drawing.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteDefinition
{
	public string name;
}

public class tk2dBaseSprite : MonoBehaviour
{
	static List<string> names = new List<string> { "" };
	public Color color = Color.white;
	public int spriteId;
	public Vector3 scale = Vector3.one;

	/// <summary>One shared name table: every name asked for gets an id, so a sprite's name can be read back.</summary>
	public int GetSpriteIdByName(string name)
	{
		int id = names.IndexOf(name);
		if (id < 0) { names.Add(name); id = names.Count - 1; }
		return id;
	}
	public void SetSprite(string name) { spriteId = GetSpriteIdByName(name); }
	public tk2dSpriteDefinition CurrentSprite { get { return new tk2dSpriteDefinition { name = spriteId < names.Count ? names[spriteId] : "" }; } }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dClippedSprite : tk2dBaseSprite
{
	public Rect ClipRect = new Rect(0, 0, 1, 1);
	public Vector2 _clipBottomLeft;
}

public class tk2dSpriteAnimationClip
{
	public string name;
}

/// <summary>Shared by the animator and the legacy animated sprite: a played clip ends after clipLength seconds.</summary>
public class tk2dSpriteAnimator : tk2dSprite
{
	const float clipLength = 0.5f;
	string defaultClip = "default";
	public tk2dSpriteAnimationClip CurrentClip;
	public bool Playing;
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
	float elapsed;

	public void Play() { Play(CurrentClip != null ? CurrentClip.name : defaultClip); }
	public void Play(string name)
	{
		CurrentClip = new tk2dSpriteAnimationClip { name = name };
		Playing = true;
		elapsed = 0;
	}
	public void Stop() { Playing = false; }
	public void StopAndResetFrame() { Playing = false; elapsed = 0; }

	void Update()
	{
		if (!Playing) return;
		elapsed += Time.deltaTime;
		if (elapsed < clipLength) return;
		Playing = false;
		AnimationCompleted?.Invoke(this, CurrentClip);
	}
}

public class tk2dAnimatedSprite : tk2dSpriteAnimator { }

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public void Commit() { }
}

/// <summary>A press sends messageName to targetObject (the host's tap does the press).</summary>
public class tk2dButton : MonoBehaviour
{
	public Camera viewCamera;
	public GameObject targetObject;
	public string messageName = "";
}

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnDown, OnUp, OnClick;
	public GameObject sendMessageTarget;
	public string SendMessageOnClickMethodName = "";

	public void SimulateClick()
	{
		OnDown?.Invoke();
		OnUp?.Invoke();
		OnClick?.Invoke();
		if (sendMessageTarget != null && SendMessageOnClickMethodName != "") sendMessageTarget.SendMessage(SendMessageOnClickMethodName);
	}
}
