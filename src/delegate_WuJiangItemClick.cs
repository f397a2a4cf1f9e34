/*
 * Callback signature that carries the clicked UIShopWuJiang shop item.
 */
using UnityEngine;

public delegate void delegate_WuJiangItemClick(UIShopWuJiang shopitem_wujiang);
