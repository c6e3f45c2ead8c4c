// Stand-in server: the in-memory state of a run, loaded from data/*.json (users, content, shop, products, battles) plus tokens.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Fenremex.Server {

	public sealed class Store {
		public const string ClientId = "unitab_v2";
		public const string ClientSecret = "secret";

		public JsonObject Init;
		public JsonArray Grades;
		public List<User> Users;
		public Data.ContentFile Content;
		public Dictionary<string, Data.Mission> Missions;
		public Data.ShopFile Shop;
		public List<Data.Product> Products;
		public Data.BattlesFile Battles;
		public int TokenSeconds = 3600;
		public Dictionary<string, Session> Sessions = new Dictionary<string, Session>();
		public HashSet<string> Transactions = new HashSet<string>();
		public Dictionary<string, LiveRoom> Rooms = new Dictionary<string, LiveRoom>();
		public Dictionary<string, Battles.Duel> Duels = new Dictionary<string, Battles.Duel>();

		Dictionary<string, Token> accessTokens = new Dictionary<string, Token>();
		Dictionary<string, Token> refreshTokens = new Dictionary<string, Token>();
		int nextId = 1000;

		static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public Store(string dataDirectory) {
			Init = (JsonObject)JsonNode.Parse(File.ReadAllText(Path.Combine(dataDirectory, "init.json")));
			Data.UsersFile users = Load<Data.UsersFile>(dataDirectory, "users.json");
			Grades = users.grades;
			Users = users.users;
			Content = Load<Data.ContentFile>(dataDirectory, "content.json");
			Missions = Load<Data.MissionsFile>(dataDirectory, "missions.json").missions.ToDictionary(m => m.id);
			Shop = Load<Data.ShopFile>(dataDirectory, "shop.json");
			Products = Load<Data.ProductsFile>(dataDirectory, "products.json").products;
			Battles = Load<Data.BattlesFile>(dataDirectory, "battles.json");
			foreach (Data.Room room in Battles.rooms) Rooms[room.id] = new LiveRoom(room, this);
		}

		static T Load<T>(string dataDirectory, string name) {
			return JsonSerializer.Deserialize<T>(File.ReadAllText(Path.Combine(dataDirectory, name)), options);
		}

		public string NewId() {
			return (++nextId).ToString();
		}

		public User UserById(string id) {
			return Users.FirstOrDefault(u => u.id == id);
		}

		public User UserByLogin(string login) {
			return Users.FirstOrDefault(u => !u.is_guest && (u.username == login || (u.email != null && u.email == login)));
		}

		public Token IssueToken(User user) {
			Token token = new Token {
				access_token = Guid.NewGuid().ToString("N"),
				refresh_token = Guid.NewGuid().ToString("N"),
				expires_at = DateTime.UtcNow.AddSeconds(TokenSeconds),
				user = user
			};
			accessTokens[token.access_token] = token;
			refreshTokens[token.refresh_token] = token;
			return token;
		}

		public Token Refresh(string refreshToken) {
			Token old;
			if (refreshToken == null || !refreshTokens.TryGetValue(refreshToken, out old)) return null;
			refreshTokens.Remove(refreshToken);
			return IssueToken(old.user);
		}

		public User UserByAccessToken(string accessToken) {
			Token token;
			if (!accessTokens.TryGetValue(accessToken, out token)) return null;
			return token.expires_at > DateTime.UtcNow ? token.user : null;
		}

		public Data.Avatar Avatar(string id) {
			return Shop.avatars.FirstOrDefault(a => a.id == id);
		}

		public string AvatarUrl(User user) {
			Data.Avatar avatar = Avatar(user.avatar_id) ?? Shop.avatars[0];
			return avatar.image_url;
		}

		public class Token {
			public string access_token;
			public string refresh_token;
			public DateTime expires_at;
			public User user;

			public JsonObject ToJson() {
				return new JsonObject {
					["access_token"] = access_token,
					["refresh_token"] = refresh_token,
					["expires_in"] = (int)Math.Max(0, (expires_at - DateTime.UtcNow).TotalSeconds),
					["token_type"] = "Bearer"
				};
			}
		}
	}
}
