using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Plays the host's part: loads a scene, runs the engine's loop and passes on the player's
/// actions, typed one a line (see README.md).
/// </summary>
public static class Host {
	public static void Main( string[] args ) {
		Load(args.Length > 0 ? args[0] : "MainMenu", args.Length > 1 ? int.Parse(args[1]) : 1);
		for (string line; (line = Console.ReadLine()) != null; ) {
			try {
				Do(line);
			} catch (Exception e) {
				Console.WriteLine(e.Message);
			}
			
		}
		
	}
	
	// The level number stands in for the level-selection scene, which stores it in LevelNo.
	public static void Load( string scene, int level ) {
		Engine.Reset();
		if (scene == "GamePlay") {
			PlayerPrefs.SetInt("LevelNo", level);
			Scenes.GamePlay();
		} else {
			Scenes.MainMenu();
		}
		
		Engine.Run(Time.deltaTime);
	}
	
	// Finds active and inactive objects alike.
	public static GameObject Find( string name ) {
		return Engine.Objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("No object " + name);
	}
	
	public static void Do( string line ) {
		string[] words = line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault()) {
		case null:
			break;
		case "enter":
		case "stay":
		case "exit":
			// A collider taken off by Destroy sends no more trigger messages.
			Collider other = Find(words[2]).GetComponent<Collider>();
			if (other) {
				Find(words[1]).SendMessage("OnTrigger" + char.ToUpper(words[0][0]) + words[0].Substring(1), other);
			}
			
			break;
		case "set":
			Set(Find(words[1]), words[2], words.Length > 3 ? words[3] : "");
			break;
		case "drive":
			GameObject vehicle = Find(words[1]);
			vehicle.rigidbody.velocity = vehicle.transform.forward * float.Parse(words[2]);
			break;
		case "wait":
			Engine.Run(float.Parse(words[1]));
			break;
		case "show":
			Show(Find(words[1]));
			break;
		case "load":
			Load(words[1], words.Length > 2 ? int.Parse(words[2]) : 1);
			break;
		default:
			object value = words.Length < 3 ? null : float.TryParse(words[2], out float number) ? number : words[2];
			GameObject target = Engine.Objects.FirstOrDefault(o => o.name == words[0]);
			if (target) {
				target.SendMessage(words[1], value);
			} else {
				// A class of the game's that is no component, such as GameConstants.
				Type type = typeof(GameConstants).Assembly.GetType(words[0]) ?? throw new ArgumentException("No object " + words[0]);
				type.GetMethod(words[1]).Invoke(Activator.CreateInstance(type), null);
			}
			
			break;
		}
		
	}
	
	// Sets a member of the object itself, or of the first of its components that has one.
	private static void Set( GameObject target, string member, string value ) {
		foreach (object o in target.GetComponents<Component>().Prepend<object>(target)) {
			PropertyInfo property = o.GetType().GetProperty(member);
			FieldInfo field = o.GetType().GetField(member);
			if (property != null) {
				property.SetValue(o, Convert.ChangeType(value, property.PropertyType));
				return;
			}
			
			if (field != null) {
				field.SetValue(o, Convert.ChangeType(value, field.FieldType));
				return;
			}
			
		}
		
	}
	
	private static void Show( GameObject target ) {
		Console.WriteLine(target.name + " active " + target.activeSelf + " scale " + target.transform.localScale + " position " + target.transform.position);
		foreach (Component component in target.GetComponents<Component>()) {
			foreach (MemberInfo member in component.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
				object value = member is FieldInfo field ? field.GetValue(component) : member is PropertyInfo property ? property.GetValue(component) : null;
				if (value is bool || value is int || value is float || value is string) {
					Console.WriteLine("  " + component.GetType().Name + "." + member.Name + " " + value);
				}
				
			}
			
		}
		
	}
}
