using UnityEngine;
/// <summary>
/// Takes no arguments, so a handler cannot tell which zoom ended.
/// </summary>
public delegate void delegate_ZoomAnimEnd();
