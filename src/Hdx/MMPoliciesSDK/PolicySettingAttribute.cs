/*
 * Names the registry subkey and value that a property reads, with fallbacks for an unset value and
 * for a missing session key.
 */
using System;

namespace Obrotro.GroupPolicy.Accessors
{
    public class PolicySettingAttribute : Attribute
    {
        public PolicySettingsBase.Phase Phase { get; set; }

        public string Path { get; set; }

        public string Value { get; set; }

        public object Default { get; set; }

        public object SecureDefault { get; set; }
    }
}
