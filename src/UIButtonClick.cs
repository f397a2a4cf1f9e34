using UnityEngine;


//用来分离回调函数分别执行的逻辑
public delegate void delegate_UIButtonClick(MyTag tag);
