/*
 * These xUnit tests write policy values under HKLM for chosen sessions and then check what
 * MultiMediaAccessors reads back. They cover the shared instance from Initialize, reads by session
 * number and by Guid key, the fallbacks for a missing session or an unset value, and PreLoad
 * versus OnDemand caching. Write records every session it touches, and Dispose, which xUnit calls
 * after each test, deletes those session trees.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.Win32;
using Obrotro.GroupPolicy.Accessors;
using Obrotro.GroupPolicy.GpfxObjects;
using Xunit;

namespace MMPoliciesSDK.Tests
{
    public class MultiMediaAccessorsTests : IDisposable
    {
        private const string Root = @"SOFTWARE\Policies\Obrotro\";

        /// <summary>
        /// This matches the session id that Read falls back to when no explicit session is given.
        /// </summary>
        private static readonly string CurrentSession = Process.GetCurrentProcess().SessionId.ToString();

        /// <summary>
        /// The set ensures that a session written several times is deleted only once.
        /// </summary>
        private readonly HashSet<string> written = new HashSet<string>();

        private void Write(string session, string value, object data, RegistryValueKind kind)
        {
            written.Add(session);
            // Every value goes under a MultimediaPolicies subkey of the session key.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Root + session + @"\MultimediaPolicies"))
            {
                key.SetValue(value, data, kind);
            }
        }

        public void Dispose()
        {
            foreach (string session in written)
            {
                // Passing false means a session tree that is already gone is skipped without an
                // exception.
                Registry.LocalMachine.DeleteSubKeyTree(Root + session, false);
            }
        }

        [Fact]
        public void InitializeGivesTheCurrentSessionsSettingsOnce()
        {
            Write(CurrentSession, "SoundQuality", 0, RegistryValueKind.DWord);
            Write(CurrentSession, "EnableAdaptiveAudio", 0, RegistryValueKind.DWord);
            Write(CurrentSession, "RAVEBufferSize", 12, RegistryValueKind.DWord);
            Write(CurrentSession, "RtpAudioPortRange", "17000,17009", RegistryValueKind.String);
            Write(CurrentSession, "WebBrowserRedirectionBlacklist", new[] { "a.example", "b.example" }, RegistryValueKind.MultiString);
            Write(CurrentSession, "TeamsRedirection", 0, RegistryValueKind.DWord);

            MultiMediaAccessors.Initialize();
            MultiMediaAccessors settings = MultiMediaAccessors.Settings;

            // Some registry names differ from property names, e.g. TeamsRedirection is expected to
            // feed MSTeamsRedirection. HDXFlashLatencyThreshold was never written, so the expected
            // 30 comes from its Default.
            Assert.Equal(EnumSoundQuality.Low, settings.SoundQuality);
            Assert.False(settings.EnableAdaptiveAudio);
            Assert.Equal(12, settings.RAVEBufferSize);
            Assert.Equal("17000,17009", settings.RtpAudioPortRange);
            Assert.Equal(new[] { "a.example", "b.example" }, settings.WebBrowserRedirectionBlacklist);
            Assert.False(settings.MSTeamsRedirection);
            Assert.Equal(30, settings.HDXFlashLatencyThreshold);
            // A second Initialize, here with true, is expected to throw and to leave Settings as
            // the same object.
            Assert.Throws<InvalidOperationException>(() => MultiMediaAccessors.Initialize(true));
            Assert.Same(settings, MultiMediaAccessors.Settings);
        }

        [Fact]
        public void SessionIdReadsThatSessionOnly()
        {
            Write("4711", "VideoQuality", 2, RegistryValueKind.DWord);
            // Session 4712 holds a different value, so reading 4711 and getting the value 2,
            // expected as P720, shows that the number picks the key.
            Write("4712", "VideoQuality", 5, RegistryValueKind.DWord);

            Assert.Equal(EnumTranscodingVideoQuality.P720, new MultiMediaAccessors(4711).VideoQuality);
        }

        [Fact]
        public void SessionKeyReadsTheValuesUnderThatGuid()
        {
            Guid sessionKey = Guid.NewGuid();
            Write(sessionKey.ToString(), "HDXFlashPerURLBlacklist", new[] { "flash.example" }, RegistryValueKind.MultiString);

            // The registry value HDXFlashPerURLBlacklist is expected to feed
            // HDXFlashUrlCompatibilityList as a string array.
            Assert.Equal(new[] { "flash.example" }, new MultiMediaAccessors(sessionKey).HDXFlashUrlCompatibilityList);
        }

        [Fact]
        public void SessionWithoutKeyGivesSecureDefaultAndUnsetValueGivesDefault()
        {
            Write("4713", "SoundQuality", 1, RegistryValueKind.DWord);

            // Session 4714 has no key, so the expected false is the SecureDefault. Session 4713
            // exists but has no AllowMicrophoneRedir value, so the expected true is the Default.
            Assert.False(new MultiMediaAccessors(4714).AllowMicrophoneRedir);
            Assert.True(new MultiMediaAccessors(4713).AllowMicrophoneRedir);
        }

        [Fact]
        public void PreLoadKeepsInitValuesAndOnDemandReadsOnFirstUse()
        {
            Write(CurrentSession, "HDXFlashLatencyThreshold", 40, RegistryValueKind.DWord);
            // The PreLoad instance is expected to read 40 while it is constructed and to keep that
            // value.
            MultiMediaAccessors preloaded = new MultiMediaAccessors(LockSetting.Lock, CacheSetting.PreLoad);
            MultiMediaAccessors onDemand = new MultiMediaAccessors(LockSetting.NoLock, CacheSetting.OnDemand);

            Write(CurrentSession, "HDXFlashLatencyThreshold", 50, RegistryValueKind.DWord);
            Assert.Equal(40, preloaded.HDXFlashLatencyThreshold);
            // The OnDemand instance first reads at this point, after 50 was written, and then
            // caches that value.
            Assert.Equal(50, onDemand.HDXFlashLatencyThreshold);

            Write(CurrentSession, "HDXFlashLatencyThreshold", 60, RegistryValueKind.DWord);
            // The value 60 is never seen, because 50 is already cached.
            Assert.Equal(50, onDemand.HDXFlashLatencyThreshold);
        }
    }
}
