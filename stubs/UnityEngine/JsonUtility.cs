// Stand-in for Unity's JsonUtility over System.Text.Json: public fields, and what is missing from
// the text filled with empty values as Unity's serializer does.
using System.Text.Json;

namespace UnityEngine
{
	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static string ToJson(object obj)
		{
			return JsonSerializer.Serialize(obj, obj.GetType(), options);
		}

		public static T FromJson<T>(string json)
		{
			T result = JsonSerializer.Deserialize<T>(json, options);
			Cloner.Fill(result);
			return result;
		}
	}
}
