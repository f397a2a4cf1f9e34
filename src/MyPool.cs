/*
 * Singleton pool that keeps reusable objects in lists keyed by a type string. When the list for a
 * key is empty, a game object is made from the prefab, given a PoolType component holding that
 * key, and parented under one shared "Pool" object. FreeGameObject reads the key back from
 * PoolType, deactivates the object, parks it at a far-off position and pushes it onto its list.
 * Plain objects go through GetObject and FreeObject with the key passed in. Each list works as a
 * stack, handing out the most recently freed item first, and Clean destroys the parent and drops
 * every list.
 */
using UnityEngine;
using System.Collections;


public class MyPool
{
	private static GameObject PoolParent;
	
	private static MyPool instance;
	
	
	private Hashtable Container;//pool to serve
	
	/// <summary>
	/// Suffix for the names of objects made on demand, so they come out as the key plus 0, 1, 2 and
	/// so on; Clean does not reset it.
	/// </summary>
	private int id=0;
	
	Vector3 HideLocation = Vector3.zero;
	
	private MyPool()
	{
		Container = new Hashtable();
		// Freed and preloaded objects are parked here as well as deactivated.
		HideLocation = new Vector3(-1000,-1000,-1000);
	}
	
	public static MyPool GetInstance()
	{
		// Locking on the type keeps two threads from each creating an instance.
		lock(typeof(MyPool))
		{
		if(instance == null)
		{
			instance = new MyPool();
		}
		
		return instance;
		}
	}
	
	
	public void PreLoadObject(string type,GameObject goprefab,int count)
	{
		 // A missing key gets an empty list first; every method but CheckPoolObjCount does the
		 // same.
		 ArrayList objLists = (ArrayList)Container[type];
	     if(objLists == null)
		 {
              objLists = new ArrayList();
		      Container[type] = objLists;
		 }
		for(int i=0;i<count;++i)
		{
			GameObject go  = (GameObject)Object.Instantiate(goprefab);
			go.transform.parent = GetParent().transform;
			go.AddComponent("PoolType");
			PoolType t = go.GetComponent<PoolType>();
			t.Type = type;
			
			go.transform.position = HideLocation;
			// Preloaded objects are named by the key alone, without the counter used for on-demand
			// ones.
			go.name = type;
			go.SetActiveRecursively(false);
			objLists.Add(go);
		}
	}
	
	public object GetObject(string type,System.Type classtype)
	{
		 ArrayList objLists = (ArrayList)Container[type];
	     if(objLists == null)
		 {
              objLists = new ArrayList();
		      Container[type] = objLists;
		 }
		 
		 if(objLists.Count >0)
		 {
			object o = objLists[objLists.Count-1];
			objLists.RemoveAt(objLists.Count-1);
		    return o;
		 }
		 
		// An empty list falls back to a new instance from classtype's parameterless constructor;
		// the pool does not track it until it is passed to FreeObject.
		return System.Activator.CreateInstance(classtype);
		 
	}
	
	
	public GameObject GetGameObject(string type,GameObject goprefab)
	{
		return GetGameObjectBase(type,goprefab,true);
	}
	
	public GameObject GetGameObjectInactive(string type,GameObject goprefab,Vector3 pos,Vector3 rotation)
	{
		// Returned inactive and already placed, so the caller can switch it on at its final pose.
		GameObject go = GetGameObjectBase(type,goprefab,false);
		go.transform.position = pos;
		go.transform.eulerAngles = rotation;
		return go;
	}
	
	private GameObject GetGameObjectBase(string type,GameObject goprefab,bool active)
	{
	    ArrayList objLists = (ArrayList)Container[type];
	     if(objLists == null)
		 {
              objLists = new ArrayList();
		      Container[type] = objLists;
		 }
		  GameObject go=null;
		 
		 if(objLists.Count >0)
		 {
			go = (GameObject)objLists[objLists.Count-1];
			objLists.RemoveAt(objLists.Count-1);
		 }
		 else
		 {
			go = (GameObject) Object.Instantiate(goprefab);
			go.transform.parent = GetParent().transform;
			go.name = type+id;
			++id;
			go.AddComponent("PoolType");
			PoolType t = go.GetComponent<PoolType>();
			t.Type = type;
		 }
		
		// SetActiveRecursively runs only when the state must change.
		if(active)
		{
		    if(!go.active)
		    {
				go.SetActiveRecursively(true);
		    }
		}
		else if(go.active)
		{
			go.SetActiveRecursively(false);
		}
		 
		 return go;
		 
	}
	
	public int CheckPoolObjCount(string type)
	{
		ArrayList objLists = (ArrayList)Container[type];
	     if(objLists != null)
		 {
              return objLists.Count;
		 }
		return 0;
	} 
	
	
	public void FreeGameObject(GameObject gameobject)
	{
		if(gameobject == null)
			return;
		
		// Reparenting happens before the key check, so an object without PoolType is moved under
		// the pool but neither stored nor deactivated.
		gameobject.transform.parent = GetParent().transform;
		
		PoolType t =gameobject.GetComponent<PoolType>();
		if(t!=null)
		{
			
			ArrayList objLists = (ArrayList)Container[t.Type];
			if(objLists == null)
			{
				objLists = new ArrayList();
				Container[t.Type] = objLists;
			}
			gameobject.SetActiveRecursively(false);
		  try{
			gameobject.transform.position = HideLocation;
             // Without this check an object freed twice would sit in the list twice and be handed
             // to two callers.
             if(!objLists.Contains(gameobject))
				objLists.Add(gameobject);
			}catch{}
			 
		}
	}
	
	private GameObject GetParent()
	{
		// Created lazily, so it comes back after Clean, or after Unity destroys it, which makes
		// the comparison with null true.
		if(PoolParent == null)
		{
			PoolParent = new GameObject("Pool");
		}
		
		return PoolParent;
	}
	
	public void FreeObject(string type ,object obj)
	{
	   if(obj == null)
		   return;
	   
	   ArrayList objLists = (ArrayList)Container[type];
	   if(objLists == null)
	   {
		   objLists = new ArrayList();
		   Container[type] = objLists;
	   }
	   // Unlike FreeGameObject, this adds without a duplicate check.
	   objLists.Add(obj);
	} 
	
	
	public void Clean()
	{
		if(PoolParent!=null)
		{
			Object.Destroy(PoolParent);
			PoolParent = null;
		}
		// Objects still parented under PoolParent were destroyed with it; the old lists are
		// dropped.
		Container = new Hashtable();
	}
	
}
