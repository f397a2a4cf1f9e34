// Stand-in for the UI plug-in's ("EZ GUI"-style) control interfaces, pointer record and delegates.
using UnityEngine;

public interface IUIObject
{
	GameObject gameObject { get; }
	Transform transform { get; }
}

public interface IUIListObject : IUIObject
{
}

/// <summary>A pointer event as the plug-in hands it to input delegates; nothing reads its contents.</summary>
public struct POINTER_INFO
{
}

public delegate void EZValueChangedDelegate(IUIObject obj);

public delegate void delegate_ItemVisibleChange(IUIListObject item);
