/*
 * Keeps named int and float values in static dictionaries, never as the value itself but as three
 * parts whose sum gives it back. SaveData_Int and SaveData_Float split a value using a seed drawn
 * once in the static constructor plus fresh random offsets. GetData_Int and GetData_Float add the
 * parts up again, and a name never saved reads as 0. Saving again under the same name reuses its
 * entry and overwrites all three parts.
 */
using UnityEngine;
using System.Collections.Generic;

public class MemoryDataSecurity
{
	class MemoryData_Int
	{
		public int data1;
		public int data2;
		public int data3;
		
		public int GetResult()
		{
			return data1+data2+data3;
		}
	}
	
	class MemoryData_Float
	{
		public float data1;
		public float data2;
		public float data3;
		
		public float GetResult()
		{
			return data1+data2+data3;
		}
	}
	
	
	static Dictionary<string,MemoryData_Int> savedDatas_int;
	

	static Dictionary<string,MemoryData_Float> savedDatas_float;
	

	static int seed = 0;
	
	static MemoryDataSecurity()
	{
		savedDatas_int = new Dictionary<string, MemoryData_Int>();
		savedDatas_float = new Dictionary<string, MemoryData_Float>();
		
		
        // One seed for the whole run, shared by every entry of both kinds.
        seed = Random.Range(-10000,10000);
	}
	
	public static void SaveData_Int(string fieldName,int data)
	{
		MemoryData_Int mdata = null;
		if(savedDatas_int.ContainsKey(fieldName))
		{
			mdata = savedDatas_int[fieldName];
		}
		else
		{
			mdata = new MemoryData_Int();
			savedDatas_int.Add(fieldName,mdata);
		}
		
		// Random.Range wants the lower bound first, so for zero or negative data the bounds are
		// swapped.
		if(data>0)
		{
		  mdata.data1 = seed +Random.Range(-data,data);
		  mdata.data2 = seed +Random.Range(-data,data);
		  // data3 absorbs whatever the first two parts took, so the int sum is exact: with seed
		  // 100 and data 5, offsets 3 and -2 give 103, 98 and -196, which add to 5.
		  mdata.data3 = data-mdata.data1 - mdata.data2;
		}
		else
		{
		  mdata.data1 = seed +Random.Range(data,-data);
		  mdata.data2 = seed +Random.Range(data,-data);
		  mdata.data3 = data-mdata.data1 - mdata.data2;	
		}
		
	}
	
	public static int GetData_Int(string fieldName)
	{
		if(savedDatas_int.ContainsKey(fieldName))
		{
			return savedDatas_int[fieldName].GetResult();
		}
		else
		{
			return 0;
		}
	}
	
	
	public static void SaveData_Float(string fieldName,float data)
	{
		MemoryData_Float mdata = null;
		if(savedDatas_float.ContainsKey(fieldName))
		{
			mdata = savedDatas_float[fieldName];
		}
		else
		{
			mdata = new MemoryData_Float();
			savedDatas_float.Add(fieldName,mdata);
		}
		
		if(data>0)
		{
		  mdata.data1 = seed +Random.Range(-data,data);
		  mdata.data2 = seed +Random.Range(-data,data);
		  mdata.data3 = data-mdata.data1 - mdata.data2;
		}
		else
		{
		  mdata.data1 = seed +Random.Range(data,-data);
		  mdata.data2 = seed +Random.Range(data,-data);
		  mdata.data3 = data-mdata.data1 - mdata.data2;	
		}
		
	}
	
	public static float GetData_Float(string fieldName)
	{
		if(savedDatas_float.ContainsKey(fieldName))
		{
			return savedDatas_float[fieldName].GetResult();
		}
		else
		{
			return 0;
		}
	}
	
}
