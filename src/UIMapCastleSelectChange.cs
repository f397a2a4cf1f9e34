using UnityEngine;

//UI界面的城堡被选择状态更换
public delegate void delegate_UICastleSelectChange(UIMapCastle castle);
