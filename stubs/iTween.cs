// Stand-in for the iTween animation asset: MoveTo with "path" and "speed" moves the object toward
// the path's last node at speed units a second; iTweenPath holds the named paths of the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 destination;
	float speed;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		var tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		tween.destination = ((Vector3[])args["path"]).Last();
		tween.speed = Convert.ToSingle(args["speed"]);
	}

	void Update()
	{
		var way = destination - transform.position;
		float step = speed * Time.deltaTime;
		transform.position = way.magnitude <= step ? destination : transform.position + way * (step / way.magnitude);
	}
}

public class iTweenPath : MonoBehaviour
{
	public string pathName;
	public List<Vector3> nodes = new List<Vector3>();

	/// <summary>The nodes of the active path of that name, or null where none is active.</summary>
	public static Vector3[] GetPath(string requestedName) => Engine.objects
		.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<iTweenPath>())
		.FirstOrDefault(path => path != null && path.enabled && path.pathName == requestedName)?.nodes.ToArray();
}
