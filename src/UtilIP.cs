using System.Net.Sockets; 
using System.Net; 

namespace Commun
{
    /// <summary> 
    /// Classe utilitaire permettant de faciliter la manipulation des adresses IP.
    /// </summary> 
    public class UtilIP
    {
        /// <summary>
        /// Méthode permettant de récupérer la première adresse IPV4 du client
        /// </summary>
        /// <returns>la première adresse IPV4, ou null s'il n'y en a aucune</returns>
        public static IPAddress getAdrIpLocaleV4() {
            //on récupère du nom de machine en local
            string strHostName = Dns.GetHostName();

            //on récupère la liste des adresses ips
            IPHostEntry ipEntry = Dns.GetHostEntry(strHostName);
            // The list can hold IPv6 and loopback entries and its order comes from the resolver,
            // so "first" means first in that order.
            IPAddress[] addr = ipEntry.AddressList;

            //on retourne la première adresse ipv4 trouvée
            foreach(IPAddress ipA in addr)
                if (ipA.AddressFamily == AddressFamily.InterNetwork)
                    return ipA;
            
            // Reached when no IPv4 entry exists, including an empty list; callers must handle
            // null.
            return null;
        }
    }
}
