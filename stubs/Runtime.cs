// Stand-in for the Unity engine's runtime services: time, logging, the application, layers, JSON
// and the inspector attributes, with only the members that src/ and the start call.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime => Engine.deltaTime;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public enum LogType { Error, Exception, Log }

	public static class Debug
	{
		public static void Log(object message) => Application.Log(message?.ToString(), "", LogType.Log);
		public static void LogError(object message) => Application.Log(message?.ToString(), "", LogType.Error);
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;

		static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "unity3d");

		/// <summary>The folder of the save file; the start and the tests may point it elsewhere.</summary>
		public static string persistentDataPath
		{
			get => Directory.CreateDirectory(dataPath).FullName;
			set => dataPath = value;
		}

		/// <summary>Sends OnApplicationQuit and ends the frame loop.</summary>
		public static void Quit() => Engine.Quit();

		internal static void Log(string message, string stackTrace, LogType type)
		{
			Console.WriteLine(type == LogType.Log ? message : type + ": " + message);
			logMessageReceived?.Invoke(message, stackTrace, type);
		}

		internal static void Log(Exception e) => Log(e.GetType().Name + ": " + e.Message, e.StackTrace, LogType.Exception);
	}

	public static class LayerMask
	{
		public static int NameToLayer(string layerName) => layerName switch { "Ball" => 8, "Ignore Player" => 9, _ => -1 };
	}

	public static class JsonUtility
	{
		public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), new JsonSerializerOptions { IncludeFields = true });

		/// <summary>Fills the public fields without calling a constructor; unreadable text throws ArgumentException.</summary>
		public static T FromJson<T>(string json)
		{
			try
			{
				using JsonDocument document = JsonDocument.Parse(json);
				object result = RuntimeHelpers.GetUninitializedObject(typeof(T));
				foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
					if (document.RootElement.TryGetProperty(field.Name, out JsonElement value))
						field.SetValue(result, value.Deserialize(field.FieldType));
				return (T)result;
			}
			catch (Exception e) when (e is JsonException || e is InvalidOperationException)
			{
				throw new ArgumentException("JSON parse error: " + e.Message, e);
			}
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class TextAreaAttribute : Attribute
	{
		public TextAreaAttribute(int minLines, int maxLines) { }
	}
}
