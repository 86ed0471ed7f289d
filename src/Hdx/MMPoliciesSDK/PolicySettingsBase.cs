/*
 * Reads policy values from the local machine registry under a per-session key and caches them by
 * property name. A derived class's properties call FindSetting, which goes through Load and
 * GetOrRead. On a cache miss, Read uses the property's PolicySettingAttribute to find the subkey
 * and value. Under PreLoad, Init fills the cache for all attributed public properties at once.
 * Locking decides whether cache access runs under a lock.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using Microsoft.Win32;

namespace Obrotro.GroupPolicy.Accessors
{
    public abstract class PolicySettingsBase
    {
        /// <summary>
        /// A stored null counts as present, so a value that resolved to a null default is not read
        /// again.
        /// </summary>
        private readonly Dictionary<string, object> settings = new Dictionary<string, object>();

        public enum Phase
        {
            StartSession,
            DisconnectSession,
        }

        protected int? ExplicitSession { get; set; }

        /// <summary>
        /// When set, ExplicitSessionKey takes precedence over ExplicitSession; with neither set,
        /// Read uses the current process's session id.
        /// </summary>
        protected Guid? ExplicitSessionKey { get; set; }

        protected LockSetting Locking { get; set; }

        protected CacheSetting Caching { get; set; }

        protected void Init()
        {
            // With OnDemand nothing is read here, and each value loads on its first FindSetting.
            if (Caching != CacheSetting.PreLoad)
            {
                return;
            }

            foreach (PropertyInfo property in GetType().GetProperties())
            {
                if (property.IsDefined(typeof(PolicySettingAttribute), true))
                {
                    Load(property.Name);
                }
            }
        }

        /// <summary>
        /// The name must be a public property of the runtime type that carries
        /// PolicySettingAttribute, since Read looks it up by that name. A DWord arrives as int: an
        /// int property returns it unchanged, an enum gets Enum.ToObject(2) giving its member
        /// numbered 2, and a bool gets Convert.ChangeType(0) giving false.
        /// </summary>
        protected T FindSetting<T>(string name)
        {
            object value = Load(name);
            if (value is T)
            {
                return (T)value;
            }

            if (typeof(T).IsEnum)
            {
                return (T)Enum.ToObject(typeof(T), value);
            }

            return (T)Convert.ChangeType(value, typeof(T));
        }

        private object Load(string name)
        {
            if (Locking == LockSetting.Lock)
            {
                // The lock covers both the lookup and the registry read, so two threads cannot
                // both miss and both read the same name.
                lock (settings)
                {
                    return GetOrRead(name);
                }
            }

            return GetOrRead(name);
        }

        private object GetOrRead(string name)
        {
            object value;
            if (!settings.TryGetValue(name, out value))
            {
                value = Read(name);
                settings[name] = value;
            }

            return value;
        }

        private object Read(string name)
        {
            PolicySettingAttribute setting = (PolicySettingAttribute)Attribute.GetCustomAttribute(
                GetType().GetProperty(name), typeof(PolicySettingAttribute));
            // The subkey is the Guid in its default hyphenated form, or the session number in
            // decimal, e.g. SOFTWARE\Policies\Obrotro\4711.
            string session = ExplicitSessionKey.HasValue
                ? ExplicitSessionKey.Value.ToString()
                : (ExplicitSession ?? Process.GetCurrentProcess().SessionId).ToString();

            using (RegistryKey sessionKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Policies\Obrotro\" + session))
            {
                // Only a missing session key yields SecureDefault. If the session key exists but
                // the subkey or value is absent, the result is Default instead.
                if (sessionKey == null)
                {
                    return setting.SecureDefault;
                }

                using (RegistryKey policyKey = sessionKey.OpenSubKey(setting.Path))
                {
                    object value = policyKey == null ? null : policyKey.GetValue(setting.Value);
                    return value ?? setting.Default;
                }
            }
        }
    }
}
