using System.Collections.Generic;
using UnityEngine;
using Xunit;

// A script that records the engine's calls.
public class EngineProbe : MonoBehaviour
{
	public GameObject part;
	public List<string> log = new List<string>();

	void Awake()
	{
		log.Add("Awake");
	}

	void Start()
	{
		log.Add("Start");
	}

	void Update()
	{
		log.Add("Update");
	}

	void Tick()
	{
		log.Add("Tick " + Time.frameCount);
	}

	void OnTriggerEnter(Collider other)
	{
		log.Add("Enter " + other.name);
	}

	void OnTriggerStay(Collider other)
	{
		log.Add("Stay " + other.name);
	}

	void OnTriggerExit(Collider other)
	{
		log.Add("Exit " + other.name);
	}
}

public class EngineTests
{
	[Fact]
	public void CopyReferencesItsOwnParts()
	{
		Engine.Reset();
		GameObject root = new GameObject("root");
		GameObject child = new GameObject("child");
		child.transform.parent = root.transform;
		EngineProbe p = root.AddComponent<EngineProbe>();
		p.part = child;

		EngineProbe copy = (EngineProbe)UnityEngine.Object.Instantiate(p);

		Assert.NotSame(p, copy);
		Assert.NotSame(child, copy.part);
		Assert.Same(copy.transform, copy.part.transform.parent);
	}

	[Fact]
	public void AwakeAtAddComponentStartBeforeFirstUpdate()
	{
		Engine.Reset();
		EngineProbe p = new GameObject("a").AddComponent<EngineProbe>();
		Assert.Equal("Awake", string.Join(", ", p.log));

		Engine.Step(0.1f);

		Assert.Equal("Awake, Start, Update", string.Join(", ", p.log));
	}

	[Fact]
	public void InvokeRepeatingFirstAfterDelayThenEveryRate()
	{
		Engine.Reset();
		EngineProbe p = new GameObject("a").AddComponent<EngineProbe>();
		p.enabled = false;
		p.InvokeRepeating("Tick", 1, 0.5f);

		for (int i = 0; i < 10; i++)
		{
			Engine.Step(0.25f);
		}

		// Frames of 0.25 s: at 1 s, 1.5 s, 2 s and 2.5 s.
		Assert.Equal("Awake, Tick 4, Tick 6, Tick 8, Tick 10", string.Join(", ", p.log));
	}

	[Fact]
	public void TriggerEventsOncePerOverlapOfATurnedBox()
	{
		Engine.Reset();
		GameObject bar = new GameObject("bar");
		bar.AddComponent<BoxCollider>().size = new Vector3(4, 0.1f, 0.2f);
		bar.GetComponent<BoxCollider>().isTrigger = true;
		bar.transform.eulerAngles = new Vector3(0, 45, 0);
		GameObject on = new GameObject("on");
		on.AddComponent<SphereCollider>().radius = 0.1f;
		on.transform.position = new Vector3(1, 0, -1);
		GameObject off = new GameObject("off");
		off.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.2f);
		off.transform.position = new Vector3(1, 0, 1);
		EngineProbe p = bar.AddComponent<EngineProbe>();
		EngineProbe q = on.AddComponent<EngineProbe>();
		p.enabled = q.enabled = false;

		Engine.Step(0.1f);
		Engine.Step(0.1f);
		on.transform.position = new Vector3(3, 0, -3);
		Engine.Step(0.1f);
		Engine.Step(0.1f);

		Assert.Equal("Awake, Enter on, Stay on, Exit on", string.Join(", ", p.log));
		Assert.Equal("Awake, Enter bar, Stay bar, Exit bar", string.Join(", ", q.log));
	}

	[Fact]
	public void RaycastFromScreenPointHitsNearestCollider()
	{
		Engine.Reset();
		Screen.width = 480;
		Screen.height = 800;
		GameObject eye = new GameObject("eye");
		eye.tag = "MainCamera";
		eye.AddComponent<Camera>().orthographicSize = 5;
		eye.transform.position = new Vector3(0, 10, 0);
		eye.transform.eulerAngles = new Vector3(90, 0, 0);
		new GameObject("low").AddComponent<BoxCollider>().transform.position = new Vector3(1, 0, 2);
		new GameObject("high").AddComponent<SphereCollider>().transform.position = new Vector3(1, 2, 2);
		new GameObject("aside").AddComponent<BoxCollider>().transform.position = new Vector3(-1, 4, -2);

		RaycastHit hit;
		bool found = Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(320, 560, 0)), out hit, 100);

		Assert.True(found);
		Assert.Equal("high", hit.collider.name);
	}
}
