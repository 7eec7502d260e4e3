/*
 * Holds the shared vocabulary of the troubleshooter. An abstract description of a machine
 * condition, which subclasses test with isLoaded. The enum of condition ids that checks pass to
 * their base class. The brand nouns, and the report texts built from them. The nouns are
 * constants, so the messages that concatenate them are constants too.
 */
namespace Ixledor.Help.Troubleshooter {

    /// <summary>
    /// Describes a condition of the machine's software or devices
    /// </summary>
    public abstract class FWDescript {

        /// <summary>
        /// The id, type and noun are set once in the constructor; message is the only field that
        /// can change afterwards.
        /// </summary>
        public readonly Program_BR id;
        public readonly ProgramType type;
        public readonly string noun;
        public string message;

        protected FWDescript(Program_BR id, ProgramType type, string noun) {

            this.id = id;
            this.type = type;
            this.noun = noun;
        }

        /// <returns>true when the described condition is present on this machine</returns>
        public abstract bool isLoaded();
    }

    /// <summary>
    /// The network checks use DNS_NOT_RESOLVED, PROXY_IN_USE, SERVICE_NOT_ANSWERING and
    /// NO_NETWORK_ADAPTER as their ids, and the tests use TCP_STACK_HUNG.
    /// </summary>
    public enum Program_BR {
        TCP_STACK_HUNG,
        TWO_ADAPTERS,
        DNS_NOT_RESOLVED,
        PROXY_IN_USE,
        SERVICE_NOT_ANSWERING,
        NO_NETWORK_ADAPTER
    }

    /// <summary>
    /// DEVICE is this enum's only member.
    /// </summary>
    public enum ProgramType {
        DEVICE
    }

    /// <summary>
    /// The brand's names for the generic names
    /// </summary>
    public static class Nouns {

        /// <summary>
        /// Theme.ReplaceWithBrandedNames replaces "CLEC" before "NIC". The text put in for CLEC
        /// contains no "NIC", so the second replace does not change it.
        /// </summary>
        public const string CLEC = "Ixledor";
        public const string NIC = "IxledorLink";
    }

    public static class Messages_BR {

        /// <summary>
        /// The tests expect this text to appear in the Issue report when no branded adapter exists.
        /// </summary>
        public const string TSHOOT_CHECK_DRIVER_ADAPTER = "No " + Nouns.NIC + " network adapter was found. Check that it is plugged in and its driver is installed.";
        public const string TWO_ADAPTERS = "More than one " + Nouns.NIC + " network adapter was found. Disable all but one.";
        public const string DNS_RESOLVED = "The support site's name resolves to an address.";
        public const string DNS_NOT_RESOLVED = "The support site's name does not resolve to an address. Check your DNS settings.";
        public const string PROXY_DIRECT = "Requests to the support site go out directly.";
        public const string PROXY_IN_USE = "Requests to the support site go through a proxy.";
        public const string SERVICE_ANSWERING = "The support site answers.";
        public const string SERVICE_NOT_ANSWERING = "The support site does not answer.";
        public const string NETWORK_ADAPTER = "A network adapter was found.";
        public const string NO_NETWORK_ADAPTER = "No network adapter was found besides loopback.";
    }
}
