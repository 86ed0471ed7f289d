/*
 * Exposes multimedia policy values as typed, read-only properties built on the lookup inherited
 * from PolicySettingsBase. Each property carries a PolicySettingAttribute that records a phase,
 * the MultimediaPolicies path, a value name, a Default and a SecureDefault. Its getter passes a
 * key string and a type argument to FindSetting. Yes/no settings are read as Int32 and turned into
 * bool by comparing with zero, while enums, ints, strings and string sequences are returned as
 * read. A single shared instance is built once through the static Initialize overloads and
 * published as Settings, and the public constructors build separate instances bound to a session
 * id, a session key, or chosen locking and caching, each calling Init before returning.
 */
using System;
using System.Collections.Generic;
using Obrotro.GroupPolicy.Accessors;

namespace Obrotro.GroupPolicy.GpfxObjects
{
    /// <summary>
    /// Settings and both Initialize overloads use new to hide base members of the same names, so a
    /// call made through this type reaches these versions while a call made through a
    /// PolicySettingsBase reference reaches the base ones.
    /// </summary>
    public class MultiMediaAccessors : PolicySettingsBase
    {
        /// <summary>
        /// Null until Initialize(bool) assigns it, and only code inside this class can set it, so
        /// callers must run Initialize before reading it or they get null.
        /// </summary>
        new public static MultiMediaAccessors Settings
        {
            get;
            private set;
        }

        /// <summary>
        /// Same as Initialize(false): Caching is left as the constructor and base leave it, and
        /// Init still runs.
        /// </summary>
        new public static void Initialize()
        {
            Initialize(false);
        }

        /// <summary>
        /// The null check on Settings makes this one-shot: a second call throws
        /// InvalidOperationException and leaves the first instance in place for any code already
        /// holding it.
        /// </summary>
        new public static void Initialize(bool preload)
        {
            if (Settings != null)
            {
                throw new InvalidOperationException("MultiMediaAccessors.Initialize called repeatedly");
            }

            // The private constructor does not call Init, which lets Caching be changed first, so
            // with preload true the order is construct, set PreLoad, then Init.
            Settings = new MultiMediaAccessors();
            if (preload)
            {
                Settings.Caching = CacheSetting.PreLoad;
            }

            // Settings is assigned before Init runs, so if Init throws, Settings is already
            // non-null and any later Initialize call also throws instead of retrying.
            Settings.Init();
        }

        /// <summary>
        /// Builds a separate instance for one session id, independent of the shared Settings
        /// instance; ExplicitSession is assigned before Init is called.
        /// </summary>
        public MultiMediaAccessors(int sessionId)
        {
            ExplicitSession = sessionId;

            Init();
        }

        /// <summary>
        /// Same pattern as the session-id constructor, but keyed by a Guid through
        /// ExplicitSessionKey, which is set before Init runs.
        /// </summary>
        public MultiMediaAccessors(Guid sessionKey)
        {
            ExplicitSessionKey = sessionKey;

            Init();
        }

        /// <summary>
        /// Lets the caller choose Locking and Caching, both assigned before Init is called; the
        /// shared instance never goes through this path.
        /// </summary>
        public MultiMediaAccessors(LockSetting locking, CacheSetting caching)
        {
            Locking = locking;
            Caching = caching;

            Init();
        }

        /// <summary>
        /// Does no set-up and does not call Init; only Initialize(bool) uses it, and that method
        /// calls Init itself once Caching is decided.
        /// </summary>
        private MultiMediaAccessors()
        {
        }

        /// <summary>
        /// Every setting follows this shape: the attribute describes where and when the value lives
        /// and what it falls back to, and the getter below reads it through FindSetting using the
        /// property's name as the key string.
        /// </summary>
        [PolicySettingAttribute(
            Phase = PolicySettingsBase.Phase.DisconnectSession,
            Path = "MultimediaPolicies",
            Value = "SoundQuality",
            Default = EnumSoundQuality.High,
            SecureDefault = EnumSoundQuality.High)]
        public EnumSoundQuality SoundQuality
        {
            get
            {
                // Read straight into the enum, so the stored number selects the member by value:
                // for example 2 gives High and 0 gives Low.
                return FindSetting<EnumSoundQuality>("SoundQuality");
            }
        }


        [PolicySettingAttribute(
            Phase = PolicySettingsBase.Phase.DisconnectSession,
            Path = "MultimediaPolicies",
            Value = "EnableAdaptiveAudio",
            Default = true,
            SecureDefault = true)]
        public bool EnableAdaptiveAudio
        {
            get
            {
                // Stored as Int32: 0 becomes false and any other number, such as 1 or -1, becomes
                // true.
                return FindSetting<Int32>("EnableAdaptiveAudio") != 0;
            }
        }

        [PolicySettingAttribute(
            Phase = PolicySettingsBase.Phase.DisconnectSession,
            Path = "MultimediaPolicies",
            Value = "LossTolerantAudio",
            Default = false,
            SecureDefault = false)]
        public bool LossTolerantAudio
        {
            get
            {
                return FindSetting<Int32>("LossTolerantAudio") != 0;
            }
        }


        /// <summary>
        /// The only setting in this class whose Default (true) and SecureDefault (false) differ; in
        /// every other attribute the two values match.
        /// </summary>
        [PolicySettingAttribute(
            Phase = PolicySettingsBase.Phase.DisconnectSession,
            Path = "MultimediaPolicies",
            Value = "AllowMicrophoneRedir",
            Default = true,
            SecureDefault = false)]
        public bool AllowMicrophoneRedir
        {
            get
            {
                // Same zero test as the other yes/no settings, so a stored 0 turns microphone
                // redirection off.
                return FindSetting<Int32>("AllowMicrophoneRedir") != 0;
            }
        }


        [PolicySettingAttribute(
            Phase = PolicySettingsBase.Phase.DisconnectSession,
            Path = "MultimediaPolicies",
            Value = "EnableAudioPlugNPlay",
            Default = true,
            SecureDefault = true)]
        public bool EnableAudioPlugNPlay
        {
            get
            {
                return FindSetting<Int32>("EnableAudioPlugNPlay") != 0;
            }
        }

        /// <summary>
        /// Marked StartSession rather than DisconnectSession; nine settings here use that phase:
        /// EnableRAVE, RAVEBufferSize, UseDefaultBufferSize, EnableConferencing, EnableCSF,
        /// RtpAudioPortRange, UDPAudioOnServer, HTML5VideoRedirection and WebBrowserRedirection.
        /// </summary>
        [PolicySettingAttribute(
            Phase = PolicySettingsBase.Phase.StartSession,
            Path = "MultimediaPolicies",
            Value = "EnableRAVE",
            Default = true,
            SecureDefault = true)]
        public bool EnableRAVE
        {
            get
            {
                return FindSetting<Int32>("EnableRAVE") != 0;
            }
        }

        [PolicySettingAttribute(
            Phase = PolicySettingsBase.Phase.StartSession,
            Path = "MultimediaPolicies",
            Value = "RAVEBufferSize",
            Default = 5,
            SecureDefault = 5)]
        public int RAVEBufferSize
        {
            get
            {
                // Returned as a plain int with no zero test and no range check here, so any stored
                // number passes through unchanged; the attribute default is 5.
                return FindSetting<int>("RAVEBufferSize");
            }
        }

        [PolicySettingAttribute(
           Phase = PolicySettingsBase.Phase.StartSession,
           Path = "MultimediaPolicies",
           Value = "UseDefaultBufferSize",
           Default = false,
           SecureDefault = false)]
        public bool UseDefaultBufferSize
        {
            get
            {
                // Read as Int32 and compared with zero like the other yes/no settings; both
                // defaults are false.
                return FindSetting<Int32>("UseDefaultBufferSize") != 0;
            }
        }

        [PolicySettingAttribute(
            Phase = PolicySettingsBase.Phase.StartSession,
            Path = "MultimediaPolicies",
            Value = "EnableConferencing",
            Default = true,
            SecureDefault = true)]
        public bool EnableConferencing
        {
            get
            {
                return FindSetting<Int32>("EnableConferencing") != 0;
            }
        }

        [PolicySettingAttribute(
            Phase = PolicySettingsBase.Phase.StartSession,
            Path = "MultimediaPolicies",
            Value = "EnableCSF",
            Default = true,
            SecureDefault = true)]
        public bool EnableCSF
        {
            get
            {
                return FindSetting<Int32>("EnableCSF") != 0;
            }
        }

        [PolicySettingAttribute(
            Phase = PolicySettingsBase.Phase.DisconnectSession,
            Path = "MultimediaPolicies",
            Value = "HDXFlashEnable",
            Default = true,
            SecureDefault = true)]
        public bool HDXFlashEnable
        {
            get
            {
                return FindSetting<Int32>("HDXFlashEnable") != 0;
            }
        }

        [PolicySettingAttribute(
            Phase = PolicySettingsBase.Phase.DisconnectSession,
            Path = "MultimediaPolicies",
            Value = "HDXFlashLoadManagement",
            Default = EnumHDXFlashLoadManagement.Unconfigured,
            SecureDefault = EnumHDXFlashLoadManagement.Unconfigured)]
        public EnumHDXFlashLoadManagement HDXFlashLoadManagement
        {
            get
            {
                // Enum read directly; Unconfigured, value 0, is both the Default and the
                // SecureDefault.
                return FindSetting<EnumHDXFlashLoadManagement>("HDXFlashLoadManagement");
            }
        }

        [PolicySettingAttribute(
            Phase = PolicySettingsBase.Phase.DisconnectSession,
            Path = "MultimediaPolicies",
            Value = "HDXFlashLoadManagementErrorSwf",
            Default = "http://domainName.tld/samplePath/error.swf",
            SecureDefault = "http://domainName.tld/samplePath/error.swf")]
        public String HDXFlashLoadManagementErrorSwf
        {
            get
            {
                // Returned as the stored string with no parsing or checking here.
                return FindSetting<String>("HDXFlashLoadManagementErrorSwf");
            }
        }


        [PolicySettingAttribute(
            Phase = PolicySettingsBase.Phase.DisconnectSession,
            Path = "MultimediaPolicies",
            Value = "HDXFlashDefaultBehavior",
            Default = EnumFlashBehavior.Enable,
            SecureDefault = EnumFlashBehavior.Enable)]
        public EnumFlashBehavior HDXFlashDefaultBehavior
        {
            get
            {
                // Enum read directly, so a stored 2 yields Block and 0 yields Disable.
                return FindSetting<EnumFlashBehavior>("HDXFlashDefaultBehavior");
            }
        }


        [PolicySettingAttribute(
            Phase = PolicySettingsBase.Phase.DisconnectSession,
            Path = "MultimediaPolicies",
            Value = "HDXFlashBackwardsCompatibility",
            Default = true,
            SecureDefault = true)]
        public bool HDXFlashBackwardsCompatibility
        {
            get
            {
                return FindSetting<Int32>("HDXFlashBackwardsCompatibility") != 0;
            }
        }

        [PolicySettingAttribute(
            Phase = PolicySettingsBase.Phase.DisconnectSession,
            Path = "MultimediaPolicies",
            Value = "HDXFlashEnableLogging",
            Default = true,
            SecureDefault = true)]
        public bool HDXFlashEnableLogging
        {
            get
            {
                return FindSetting<Int32>("HDXFlashEnableLogging") != 0;
            }
        }


        [PolicySettingAttribute(
            Phase = PolicySettingsBase.Phase.DisconnectSession,
            Path = "MultimediaPolicies",
            Value = "HDXFlashLatencyThreshold",
            Default = 30,
            SecureDefault = 30)]
        public int HDXFlashLatencyThreshold
        {
            get
            {
                // Unlike the yes/no settings, which also read Int32, this getter returns the
                // number itself rather than comparing it with zero; both defaults are 30.
                return FindSetting<Int32>("HDXFlashLatencyThreshold");
            }
        }

        [PolicySettingAttribute(
            Phase = PolicySettingsBase.Phase.DisconnectSession,
            Path = "MultimediaPolicies",
            Value = "HDXFlashPerURLBlacklist",
            Default = new String[] { },
            SecureDefault = new String[] { })]
        public IEnumerable<string> HDXFlashUrlCompatibilityList
        {
            get
            {
                // Sequence settings return whatever FindSetting yields as IEnumerable<string>,
                // with no copying or filtering here; this attribute's defaults are empty arrays.
                return FindSetting<IEnumerable<string>>("HDXFlashUrlCompatibilityList");
            }
        }

        [PolicySettingAttribute(
           Phase = PolicySettingsBase.Phase.DisconnectSession,
           Path = "MultimediaPolicies",
           Value = "HDXFlashServerSideContentFetchingWhitelist",
           Default = new String[] { },
           SecureDefault = new String[] { })]
        public IEnumerable<string> HDXFlashServerSideContentFetchingWhitelist
        {
            get
            {
                // Same sequence read as above, with empty arrays as both defaults.
                return FindSetting<IEnumerable<string>>("HDXFlashServerSideContentFetchingWhitelist");
            }
        }

        [PolicySettingAttribute(
            Phase = PolicySettingsBase.Phase.DisconnectSession,
            Path = "MultimediaPolicies",
            Value = "HDXFlashPerURLColorList",
            Default = new String[] { },
            SecureDefault = new String[] { })]
        public IEnumerable<string> HDXFlashUrlColorList
        {
            get
            {
                // Same sequence read, with empty arrays as both defaults.
                return FindSetting<IEnumerable<string>>("HDXFlashUrlColorList");
            }
        }


        [PolicySettingAttribute(
            Phase = PolicySettingsBase.Phase.DisconnectSession,
            Path = "MultimediaPolicies",
            Value = "HDXFlashIntelligentFallback",
            Default = true,
            SecureDefault = true)]
        public bool HDXFlashIntelligentFallback
        {
            get
            {
                // Nonzero stored value gives true; both defaults are true.
                return FindSetting<Int32>("HDXFlashIntelligentFallback") != 0;
            }
        }


        [PolicySettingAttribute(
            Phase = PolicySettingsBase.Phase.DisconnectSession,
            Path = "MultimediaPolicies",
            Value = "AllowRtpAudio",
            Default = true,
            SecureDefault = true)]
        public bool AllowRtpAudio
        {
            get
            {
                return FindSetting<Int32>("AllowRtpAudio") != 0;
            }
        }

        [PolicySettingAttribute(
            Phase = PolicySettingsBase.Phase.StartSession,
            Path = "MultimediaPolicies",
            Value = "RtpAudioPortRange",
            Default = "16500,16509",
            SecureDefault = "16500,16509")]
        public string RtpAudioPortRange
        {
            get
            {
                // Kept as one string and not split or parsed here, so callers must handle the
                // format; the default holds two comma-separated numbers, 16500 and 16509.
                return FindSetting<string>("RtpAudioPortRange");
            }
        }

        [PolicySettingAttribute(
            Phase = PolicySettingsBase.Phase.StartSession,
            Path = "MultimediaPolicies",
            Value = "UDPAudioOnServer",
            Default = true,
            SecureDefault = true)]
        public bool UDPAudioOnServer
        {
            get
            {
                // Marked StartSession; read as Int32 and compared with zero.
                return FindSetting<Int32>("UDPAudioOnServer") != 0;
            }
        }

        [PolicySettingAttribute(
            Phase = PolicySettingsBase.Phase.DisconnectSession,
            Path = "MultimediaPolicies",
            Value = "AllowMultimediaOptimization",
            Default = true,
            SecureDefault = true)]
        public bool AllowMultimediaOptimization
        {
            get
            {
                // Nonzero gives true; both defaults are true.
                return FindSetting<Int32>("AllowMultimediaOptimization") != 0;
            }
        }

        [PolicySettingAttribute(
            Phase = PolicySettingsBase.Phase.DisconnectSession,
            Path = "MultimediaPolicies",
            Value = "UseGPUForMultimediaOptimization",
            Default = false,
            SecureDefault = false)]
        public bool UseGPUForMultimediaOptimization
        {
            get
            {
                // Nonzero gives true; both defaults are false, so it stays off unless a nonzero
                // value is stored.
                return FindSetting<Int32>("UseGPUForMultimediaOptimization") != 0;
            }
        }

        [PolicySettingAttribute(
            Phase = PolicySettingsBase.Phase.DisconnectSession,
            Path = "MultimediaPolicies",
            Value = "VideoQuality",
            Default = EnumTranscodingVideoQuality.Unconfigured,
            SecureDefault = EnumTranscodingVideoQuality.Unconfigured)]
        public EnumTranscodingVideoQuality VideoQuality
        {
            get
            {
                // Enum read directly into EnumTranscodingVideoQuality: for example a stored 2
                // yields P720, and 0 yields Unconfigured, which is also the default.
                return FindSetting<EnumTranscodingVideoQuality>("VideoQuality");
            }
        }

        [PolicySettingAttribute(
            Phase = PolicySettingsBase.Phase.DisconnectSession,
            Path = "MultimediaPolicies",
            Value = "VideoLoadManagement",
            Default = EnumVideoLoadManagement.Unconfigured,
            SecureDefault = EnumVideoLoadManagement.Unconfigured)]
        public EnumVideoLoadManagement VideoLoadManagement
        {
            get
            {
                // Enum read directly; 0 maps to Unconfigured, the default for both fields.
                return FindSetting<EnumVideoLoadManagement>("VideoLoadManagement");
            }
        }

        [PolicySettingAttribute(
            Phase = PolicySettingsBase.Phase.StartSession,
            Path = "MultimediaPolicies",
            Value = "HTML5VideoRedirection",
            Default = false,
            SecureDefault = false)]
        public bool HTML5VideoRedirection
        {
            get
            {
                // Marked StartSession; both defaults are false, so only a stored nonzero value
                // turns it on.
                return FindSetting<Int32>("HTML5VideoRedirection") != 0;
            }
        }

        [PolicySettingAttribute(
            Phase = PolicySettingsBase.Phase.StartSession,
            Path = "MultimediaPolicies",
            Value = "WebBrowserRedirection",
            Default = true,
            SecureDefault = true)]
        public bool WebBrowserRedirection
        {
            get
            {
                // Marked StartSession; nonzero gives true and both defaults are true.
                return FindSetting<Int32>("WebBrowserRedirection") != 0;
            }
        }

        [PolicySettingAttribute(
            Phase = PolicySettingsBase.Phase.DisconnectSession,
            Path = "MultimediaPolicies",
            Value = "WebBrowserRedirectionProxyAuth",
            Default = false,
            SecureDefault = false)]
        public bool WebBrowserRedirectionProxyAuth
        {
            get
            {
                // Nonzero gives true; both defaults are false.
                return FindSetting<Int32>("WebBrowserRedirectionProxyAuth") != 0;
            }
        }

        [PolicySettingAttribute(
            Phase = PolicySettingsBase.Phase.DisconnectSession,
            Path = "MultimediaPolicies",
            Value = "WebBrowserRedirectionIwaSupport",
            Default = false,
            SecureDefault = false)]
        public bool WebBrowserRedirectionIwaSupport
        {
            get
            {
                // Same zero test; both defaults are false.
                return FindSetting<Int32>("WebBrowserRedirectionIwaSupport") != 0;
            }
        }

        [PolicySettingAttribute(
            Phase = PolicySettingsBase.Phase.DisconnectSession,
            Path = "MultimediaPolicies",
            Value = "WebBrowserRedirectionProxy",
            Default = "http://server:port",
            SecureDefault = "http://server:port")]
        public String WebBrowserRedirectionProxy
        {
            get
            {
                // Returned as the stored string, unparsed; any splitting or checking is left to
                // callers.
                return FindSetting<String>("WebBrowserRedirectionProxy");
            }
        }

        [PolicySettingAttribute(
            Phase = PolicySettingsBase.Phase.DisconnectSession,
            Path = "MultimediaPolicies",
            Value = "WebBrowserRedirectionAcl",
            Default = new String[] { "https://www.youtube.com/*", "]" },
            SecureDefault = new String[] { "https://www.youtube.com/*", "]" })]
        public IEnumerable<string> WebBrowserRedirectionAcl
        {
            get
            {
                // The only sequence setting in this class whose default is a two-element array
                // rather than an empty one; the value is returned as FindSetting yields it.
                return FindSetting<IEnumerable<string>>("WebBrowserRedirectionAcl");
            }
        }

        [PolicySettingAttribute(
            Phase = PolicySettingsBase.Phase.DisconnectSession,
            Path = "MultimediaPolicies",
            Value = "WebBrowserRedirectionBlacklist",
            Default = new String[] { },
            SecureDefault = new String[] { })]
        public IEnumerable<string> WebBrowserRedirectionBlacklist
        {
            get
            {
                // Sequence read with empty arrays as both defaults.
                return FindSetting<IEnumerable<string>>("WebBrowserRedirectionBlacklist");
            }
        }

        [PolicySettingAttribute(
           Phase = PolicySettingsBase.Phase.DisconnectSession,
           Path = "MultimediaPolicies",
           Value = "WebBrowserRedirectionAuthenticationSites",
           Default = new String[] { },
           SecureDefault = new String[] { })]
        public IEnumerable<string> WebBrowserRedirectionAuthenticationSites
        {
            get
            {
                // Sequence read with empty arrays as both defaults.
                return FindSetting<IEnumerable<string>>("WebBrowserRedirectionAuthenticationSites");
            }
        }


        [PolicySettingAttribute(
            Phase = PolicySettingsBase.Phase.DisconnectSession,
            Path = "MultimediaPolicies",
            Value = "TeamsRedirection",
            Default = true,
            SecureDefault = true)]
        public bool MSTeamsRedirection
        {
            get
            {
                // Read under the key MSTeamsRedirection and compared with zero; both defaults are
                // true.
                return FindSetting<Int32>("MSTeamsRedirection") != 0;
            }
        }

        [PolicySettingAttribute(
            Phase = PolicySettingsBase.Phase.DisconnectSession,
            Path = "MultimediaPolicies",
            Value = "VirtualChannelPluginManager",
            Default = new String[] { },
            SecureDefault = new String[] { })]
        public IEnumerable<string> VirtualChannelPluginManager
        {
            get
            {
                // Last setting: a sequence read with empty arrays as both defaults, returned as
                // FindSetting yields it.
                return FindSetting<IEnumerable<string>>("VirtualChannelPluginManager");
            }
        }
    }
}
