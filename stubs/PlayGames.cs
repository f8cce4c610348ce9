// Stand-in for Google Play Games (sign-in and cloud saves, not rebuilt) and Unity's Social API:
// the local player signs in unless Engine.refuseSignIn; saved games are kept by name in memory,
// and in Engine.cloudFolder when the host names one. A save never written reads back null.
using System;
using System.Collections.Generic;
using System.IO;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser { bool authenticated { get; } void Authenticate(Action<bool> callback); }
	public interface ISocialPlatform { ILocalUser localUser { get; } }
}

namespace UnityEngine
{
	public static class Social
	{
		internal class LocalUser : ILocalUser
		{
			public bool authenticated { get; internal set; }
			public void Authenticate(Action<bool> callback)
			{
				authenticated = !Engine.refuseSignIn;
				callback(authenticated);
			}
		}
		internal static LocalUser user = new LocalUser();
		public static ISocialPlatform Active { get; set; }
		public static ILocalUser localUser => user;
		internal static void Reset() { user = new LocalUser(); Active = null; GooglePlayGames.SavedGames.Clear(); }
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		static PlayGamesPlatform instance;
		/// <summary>
		/// The configuration is ignored, so saved games work here whether or not EnableSavedGames
		/// was called, whereas the Play Games plugin needs it for its saved-game client.
		/// </summary>
		public static void InitializeInstance(PlayGamesClientConfiguration configuration) => instance = new PlayGamesPlatform();
		public static PlayGamesPlatform Activate()
		{
			UnityEngine.Social.Active = instance ??= new PlayGamesPlatform();
			return instance;
		}
		public ILocalUser localUser => UnityEngine.Social.localUser;
		public ISavedGameClient SavedGame { get; } = new SavedGames();
		public void SignOut() => UnityEngine.Social.user.authenticated = false;
	}

	class SavedGames : ISavedGameClient
	{
		class Meta : ISavedGameMetadata
		{
			public string Filename { get; set; }
			public TimeSpan TotalTimePlayed { get; set; }
			public string Description { get; set; }
		}
		static readonly Dictionary<string, (byte[] data, Meta meta)> memory = new Dictionary<string, (byte[], Meta)>();
		internal static void Clear() => memory.Clear();

		static string PathOf(string name) => Path.Combine(UnityEngine.Engine.cloudFolder, name);

		(byte[] data, Meta meta) Read(string name)
		{
			if (memory.TryGetValue(name, out var kept)) return kept;
			var meta = new Meta { Filename = name };
			if (UnityEngine.Engine.cloudFolder == null || !File.Exists(PathOf(name))) return (null, meta);
			var lines = File.ReadAllLines(PathOf(name) + ".meta");
			meta.TotalTimePlayed = TimeSpan.Parse(lines[0]);
			meta.Description = lines.Length > 1 ? lines[1] : "";
			return (File.ReadAllBytes(PathOf(name)), meta);
		}

		public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
			Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			if (!UnityEngine.Social.localUser.authenticated) { callback(SavedGameRequestStatus.AuthenticationError, null); return; }
			// The data source and conflict strategy are ignored, since one copy is kept per name
			// and there is never a conflict to resolve.
			callback(SavedGameRequestStatus.Success, Read(filename).meta);
		}

		public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
			Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			// Played time falls back to the old metadata, but a description that the update leaves
			// unset becomes null, whereas Play Games keeps the old one.
			var meta = new Meta { Filename = metadata.Filename, TotalTimePlayed = updateForMetadata.playedTime ?? metadata.TotalTimePlayed, Description = updateForMetadata.description };
			memory[meta.Filename] = ((byte[])updatedBinaryData.Clone(), meta);
			if (UnityEngine.Engine.cloudFolder != null)
			{
				Directory.CreateDirectory(UnityEngine.Engine.cloudFolder);
				File.WriteAllBytes(PathOf(meta.Filename), updatedBinaryData);
				File.WriteAllLines(PathOf(meta.Filename) + ".meta", new[] { meta.TotalTimePlayed.ToString(), meta.Description ?? "" });
			}
			callback(SavedGameRequestStatus.Success, meta);
		}

		public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback) =>
			completedCallback(SavedGameRequestStatus.Success, Read(metadata.Filename).data);
	}
}

namespace GooglePlayGames.BasicApi
{
	public enum DataSource { ReadCacheOrNetwork, ReadNetworkOnly }

	public struct PlayGamesClientConfiguration
	{
		public class Builder
		{
			public Builder EnableSavedGames() => this;
			public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
		}
	}
}

namespace GooglePlayGames.BasicApi.SavedGame
{
	public enum ConflictResolutionStrategy { UseLongestPlaytime, UseOriginal, UseUnmerged }
	public enum SavedGameRequestStatus { Success = 1, TimeoutError = -1, InternalError = -2, AuthenticationError = -3, BadInputError = -4 }

	public interface ISavedGameMetadata
	{
		string Filename { get; }
		TimeSpan TotalTimePlayed { get; }
		string Description { get; }
	}

	public interface ISavedGameClient
	{
		void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
	}

	public struct SavedGameMetadataUpdate
	{
		internal TimeSpan? playedTime;
		internal string description;

		public class Builder
		{
			SavedGameMetadataUpdate update;
			public Builder WithUpdatedPlayedTime(TimeSpan newPlayedTime) { update.playedTime = newPlayedTime; return this; }
			public Builder WithUpdatedDescription(string description) { update.description = description; return this; }
			public SavedGameMetadataUpdate Build() => update;
		}
	}
}
