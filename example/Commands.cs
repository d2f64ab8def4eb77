using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.XR.Interaction.Toolkit;

/// <summary>
/// The start's typed commands: the headset's controllers, the contacts that the physics engine
/// would report, and the scene's buttons. Every command but show and wait lets one frame pass.
/// </summary>
public static class Commands
{
	public static void Run(string line, TextWriter output)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		float Number(int index) => float.Parse(words[index], CultureInfo.InvariantCulture);
		switch (words[0])
		{
			case "wait":
				Engine.Wait(Number(1));
				return;
			case "show":
				Show(output);
				return;
			case "quit":
				Need<PersistentFunctions>().QuitGame();
				return;
			case "hit":
				Hit(words.Length > 3 ? new Vector3(Number(1), Number(2), Number(3)) : Vector3.zero);
				break;
			case "wall":
				Contact(Newest(), GameObject.Find("LeftWall"), Vector3.right);
				break;
			case "back":
				BackWall(words[1]);
				break;
			case "danger":
				Trigger(Newest(), "DangerZone", "OnTriggerEnter");
				break;
			case "slow":
				Need<Ball_Handler>().slowButtonPress.action.value = Number(1);
				break;
			case "shield":
				Need<Ball_Handler>().sheildButtonPress.action.value = Number(1);
				break;
			case "menu":
				Need<GM_Script>().gameMenu();
				break;
			case "hands":
				Need<UI_Manager>().switchHands();
				break;
			case "mute":
				Need<MusicController>().setMuteMusic(Number(1) == 1);
				break;
			case "volume":
				MusicSliderFinder slider = Need<MusicSliderFinder>();
				slider.GetComponent<Slider>().value = Number(1);
				slider.setMusicVolume();
				break;
			case "load":
				if (Find<GM_IntroScene>() is GM_IntroScene intro)
					intro.LoadScene((int)Number(1));
				else
					Need<GM_Script>().LoadScene((int)Number(1));
				break;
			default:
				output.WriteLine("unknown command: " + words[0]);
				return;
		}
		Engine.Step();
	}

	/// <summary>The hand swings in one frame, so the racket measures the swing, then meets the ball.</summary>
	static void Hit(Vector3 swing)
	{
		GameObject ball = Newest();
		RacketScript racket = Need<RacketScript>();
		// The physics engine ignores the racket for a ball on that layer.
		if (ball.layer == LayerMask.NameToLayer("Ignore Player"))
			throw new InvalidOperationException("the ball passes through the racket just after a hit");
		racket.HeldHand.position += swing;
		Engine.Step();
		Contact(ball, racket.gameObject, Vector3.forward);
	}

	/// <summary>The ball is inside every ring from the outer one down to the one named.</summary>
	static void BackWall(string ring)
	{
		int depth = Array.IndexOf(new[] { "none", "outer", "inner", "center" }, ring);
		if (depth < 0)
			throw new InvalidOperationException("the rings are center, inner, outer and none");
		string[] goals = new[] { "OuterGoal", "InnerGoal", "CenterGoal" }[..depth];
		GameObject ball = Newest();
		foreach (string goal in goals)
			Trigger(ball, goal, "OnTriggerEnter");
		Contact(ball, GameObject.Find("BackWall"), Vector3.forward * -1);
		foreach (string goal in goals)
			Trigger(ball, goal, "OnTriggerExit");
	}

	static void Contact(GameObject ball, GameObject other, Vector3 normal)
	{
		Vector3 point = ball.transform.position;
		ball.SendMessage("OnCollisionEnter", new Collision(other, point, normal));
		other.SendMessage("OnCollisionEnter", new Collision(ball, point, normal * -1));
	}

	static void Trigger(GameObject ball, string zoneName, string message)
	{
		GameObject zone = GameObject.Find(zoneName);
		ball.SendMessage(message, zone.GetComponent<Collider>());
		zone.SendMessage(message, ball.GetComponent<Collider>());
	}

	static GameObject Newest() => Need<Ball_Handler>().balls.LastOrDefault() ?? throw new InvalidOperationException("no ball yet");

	static T Find<T>() => Engine.Active().Select(g => g.GetComponent<T>()).FirstOrDefault(c => c is not null);

	static T Need<T>() => Find<T>() ?? throw new InvalidOperationException("nothing on screen takes that command now");

	/// <summary>Each active object with what the screen shows of it.</summary>
	public static void Show(TextWriter output)
	{
		foreach (GameObject g in Engine.Active())
		{
			var parts = new List<string>();
			if (g.GetComponent<TextMeshProUGUI>() is TextMeshProUGUI text)
				parts.Add("\"" + text.text.Replace("\r\n", " | ").Replace("\n", " | ") + "\"");
			if (g.GetComponent<RectTransform>() is RectTransform cell && g.transform.parent?.GetComponent<LayoutGroup>() is not null)
				parts.Add($"cell at ({cell.rect.x:0}, {cell.rect.y:0}) size {cell.rect.width:0} x {cell.rect.height:0}");
			if (g.GetComponent<MeshRenderer>()?.sharedMaterial is Material material)
			{
				Color glow = material.GetColor("_EmissionColor");
				parts.Add(glow.Equals(default(Color)) ? "colour " + material.color : "glow " + glow);
			}
			if (g.GetComponent<BallPhysics>() is not null)
				parts.Add($"speed {g.GetComponent<Rigidbody>().velocity.magnitude:0.00} velocity {g.GetComponent<Rigidbody>().velocity}");
			if (g.GetComponent<RacketScript>() is RacketScript racket)
				parts.Add($"held by {racket.HeldHand?.parent.gameObject.name} at {g.transform.position}");
			if (g.GetComponent<AudioSource>() is AudioSource audio && audio.isPlaying)
				parts.Add($"sound {audio.clip.name} volume {audio.volume:0.00}");
			if (g.GetComponent<Slider>() is Slider slider)
				parts.Add($"slider {slider.value:0.00}");
			if (g.GetComponent<XRInteractorLineVisual>() is XRInteractorLineVisual pointer)
				parts.Add(pointer.enabled ? "pointer on" : "pointer off");
			if (g.GetComponent<Animator>() is Animator animator)
				parts.Add("AnimState " + animator.GetInteger("AnimState"));
			if (g.GetComponent<ParticleSystem>() is ParticleSystem particles)
				parts.Add($"particles {(particles.isEmitting ? "bursting" : "still")}, emission {(particles.emission.enabled ? "on" : "off")}");
			if (g.GetComponent<SlowdownMeterScript>() is SlowdownMeterScript meter)
				parts.Add($"meter {meter.meterTransform.localScale.x:0.00}");
			if (parts.Count > 0)
				output.WriteLine(g.name + ": " + string.Join("  ", parts));
		}
	}
}
