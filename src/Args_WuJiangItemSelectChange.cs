/*
 * Delegate type for handlers that take an Args_WuJiangItemSelectChange and return nothing.
 */
using UnityEngine;

public delegate void delegate_WuJiangItemSelectChange(Args_WuJiangItemSelectChange e);
