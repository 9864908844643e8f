/*
 * Uses xUnit to check that a message serialized by MessageReseau and deserialized again keeps its
 * sender address and text, for IPv4, IPv6, empty and null values. Each round trip goes through
 * allerRetour. Other tests check that UtilIP returns an IPv4 address and that altered or truncated
 * buffers raise exceptions.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Commun;
using Xunit;

namespace Commun.Tests
{
    /// <summary>
    /// Tests des trois tâches de la bibliothèque et des branches dont elles dépendent.
    /// </summary>
    public class MessageReseauTests
    {
        /// <summary>
        /// Passes Serialiser's output straight into Deserialiser, so any difference in the result
        /// comes from one of those two methods.
        /// </summary>
        private static MessageReseau allerRetour(MessageReseau p_message)
        {
            return MessageReseau.Deserialiser(MessageReseau.Serialiser(p_message));
        }

        [Fact]
        public void MessageIpv4RevientIdentique()
        {
            MessageReseau recu = allerRetour(new MessageReseau(IPAddress.Parse("192.0.2.7"), "Bonjour à tous, ça va ?"));
            Assert.Equal(IPAddress.Parse("192.0.2.7"), recu.IpEmetteur);
            Assert.Equal("Bonjour à tous, ça va ?", recu.Texte);
        }

        [Fact]
        public void AdresseLocaleEstIpv4()
        {
            Assert.Equal(AddressFamily.InterNetwork, UtilIP.getAdrIpLocaleV4().AddressFamily);
        }

        [Fact]
        public void ValeursNullesEtIpv6RestentIntactes()
        {
            Assert.Null(allerRetour(null));
            MessageReseau vide = allerRetour(new MessageReseau(null, null));
            Assert.Null(vide.IpEmetteur);
            Assert.Null(vide.Texte);
            // An IPv6 address with an empty text must also come back intact, so the format is not
            // limited to four-byte addresses.
            Assert.Equal(IPAddress.Parse("2001:db8::1"), allerRetour(new MessageReseau(IPAddress.Parse("2001:db8::1"), "")).IpEmetteur);
        }

        [Fact]
        public void TamponInvalideLeveUneException()
        {
            byte[] octets = MessageReseau.Serialiser(new MessageReseau(IPAddress.Parse("192.0.2.7"), "texte"));
            byte[] mauvaiseLongueur = (byte[])octets.Clone();
            mauvaiseLongueur[1] = 3;
            Assert.Throws<ArgumentException>(() => MessageReseau.Deserialiser(mauvaiseLongueur));
            // Dropping the last two bytes leaves the reader short of data, which must end in
            // EndOfStreamException.
            Assert.Throws<EndOfStreamException>(() => MessageReseau.Deserialiser(octets[..^2]));
        }
    }
}
