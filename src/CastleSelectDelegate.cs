using UnityEngine;


/// <summary>
/// 回调 用来标记选择城堡
/// </summary>
/// <param name="castle"></param>
public delegate void delegate_CastleSelect(Castle castle);

/// <summary>
/// Carries only a 2D position, with no touch phase or finger id.
/// </summary>
public delegate void delegate_TouchEvent(Vector2 position);




/// <summary> 
/// 回调 加载Logo 
/// </summary> 
public delegate void delegate_Logo();
