using System;
using System.Net;
using Commun;

namespace Exemple
{
    /// <summary>
    /// Exemple d'appelant de la bibliothèque Commun : l'émetteur sérialise un message,
    /// puis le récepteur désérialise les octets reçus.
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Point d'entrée de l'exemple.
        /// </summary>
        /// <param name="p_args">les mots du texte à envoyer</param>
        public static void Main(string[] p_args)
        {
            //côté émetteur : le message part avec la première adresse IPV4 locale
            IPAddress ip = UtilIP.getAdrIpLocaleV4();
            byte[] octets = MessageReseau.Serialiser(new MessageReseau(ip, string.Join(" ", p_args)));
            Console.WriteLine("Octets à envoyer : " + octets.Length);

            //côté récepteur : on reconstruit le message à partir des octets reçus
            MessageReseau recu = MessageReseau.Deserialiser(octets);
            Console.WriteLine("Émetteur : " + recu.IpEmetteur);
            Console.WriteLine("Texte : " + recu.Texte);
        }
    }
}
