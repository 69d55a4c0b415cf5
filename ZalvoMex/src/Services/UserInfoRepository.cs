/*
 * Stores user records as encrypted JSON strings in file storage, one value per key. Writes
 * serialize with a field-based contract, encrypt and set the key; reads decrypt and deserialize,
 * and fall back to a default given by the caller when the value is empty, cannot be decrypted or
 * holds bad JSON. Session secrets are records like any other, kept under a key per user. Every
 * method finishes synchronously and returns a completed task.
 */
using Formula.Core.Extensions;
using Formula.Services.Log.Handlers;
using Formula.Storage;
using JetBrains.Annotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using ZalvoMex.Models;
using ZalvoMex.Security;

namespace ZalvoMex.Services
{
    /// <summary>
    /// UserInfoRepository 클래스
    /// </summary>
    public class UserInfoRepository : IUserInfoRepository
    {
        /// <summary>
        /// Prefix plus user id names each session secret's key: user id abc gives
        /// SessionSecret_abc.
        /// </summary>
        private const string SessionSecretKeyPrefix = "SessionSecret_";

        /// <summary>
        /// The records keep their data in private fields, readonly ones too: those are what is written.
        /// </summary>
        private static readonly JsonSerializerSettings _jsonSettings = new JsonSerializerSettings { ContractResolver = new FieldContractResolver() };

        private readonly ILogHandler _logHandler;

        /// <summary>
        /// Store that user info is written to and read from.
        /// </summary>
        private readonly IFileStorageService _storageService;

        public UserInfoRepository(ILogHandler logHandler, IFileStorageService storageService)
        {
            _logHandler = logHandler;
            _storageService = storageService;
        }

        /// <summary>
        /// The key is the type's short name, so two types with the same name in different
        /// namespaces share one entry.
        /// </summary>
        public Task<IList<T>> GetAllAsync<T>() => GetAllAsync<T>(typeof(T).Name);

        /// <summary>
        /// A missing key gives a new empty list, which callers may fill and save back.
        /// </summary>
        public Task<IList<T>> GetAllAsync<T>(string key) => GetOneOrDefaultValueAsync<IList<T>>(key, () => new List<T>());

        /// <summary>
        /// Each record is written encrypted with <see cref="UserInformationCryptHelper"/>.
        /// </summary>
        public Task AddOrUpdateAsync<T>(string key, T target) where T : class
        {
            // Nothing is awaited, so a serialization or encryption failure is thrown by this call
            // itself and not returned as a faulted task.
            _storageService.Set(key, UserInformationCryptHelper.Encrypt(JsonConvert.SerializeObject(target, _jsonSettings)));
            return Task.CompletedTask;
        }

        /// <summary>
        /// The store keeps a key per file: a deleted key is left empty.
        /// </summary>
        public Task DeleteAsync(string key)
        {
            _storageService.Set(key, string.Empty);
            return Task.CompletedTask;
        }

        /// <summary>
        /// A record that no key opens, or that is broken, counts as none.
        /// </summary>
        public Task<TValue> GetOneOrDefaultValueAsync<TValue>(string key, Func<TValue> defaultValueFunc)
        {
            var stored = _storageService.Get(key);
            if (!string.IsNullOrEmpty(stored))
            {
                try
                {
                    var json = UserInformationCryptHelper.Decrypt(stored);
                    // Only JsonException is caught; other exceptions from Decrypt reach the
                    // caller.
                    if (json != null)
                        return Task.FromResult(JsonConvert.DeserializeObject<TValue>(json, _jsonSettings));
                    _logHandler.WriteError($"[UserInfoRepository] {key}: no key opens the record");
                }
                catch (JsonException e)
                {
                    _logHandler.WriteError($"[UserInfoRepository] {key}: {e.Message}");
                }
            }

            // An empty value, including one left by DeleteAsync, also gives the default; the
            // function runs anew each time, so every caller gets a fresh object.
            return Task.FromResult(defaultValueFunc());
        }

        public Task AddOrUpdateSessionSecretAsync(UserInfo userInfo, UserSession userSession) => AddOrUpdateAsync(SessionSecretKeyPrefix + userInfo.UserId, userSession);

        public Task DeleteSessionSecretAsync(UserInfo userInfo) => DeleteAsync(SessionSecretKeyPrefix + userInfo.UserId);

        public Task<UserSession> GetSessionSecretAsync(UserInfo userInfo) => GetOneOrDefaultValueAsync<UserSession>(SessionSecretKeyPrefix + userInfo.UserId, () => null);

        private sealed class FieldContractResolver : DefaultContractResolver
        {
            /// <summary>
            /// The members are all instance fields, public or not, and properties are ignored; a
            /// field's own name becomes its JSON name unless an attribute renames it.
            /// </summary>
            protected override List<MemberInfo> GetSerializableMembers(Type objectType) =>
                objectType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).ToList<MemberInfo>();

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                // A reflection value provider with Readable and Writable forced on lets private
                // and readonly fields be read and set during deserialization.
                property.ValueProvider = new ReflectionValueProvider(member);
                property.Readable = property.Writable = true;
                return property;
            }
        }
    }
}
