using System;
using System.Text;
using System.Net;
using System.IO;  

namespace Commun
{
    /// <summary>
    /// Représenter le concept d'un message de discussion
    /// 
    /// Ce message sera échangé sur le réseau à partir du mécanisme de la "sérialisation"
    /// qui permet de "transformer un objet en une séquence d'octet"
    /// 
    /// l'émetteur appelle la méthode statique "Serialiser" avant l'envoi
    /// le récepteur appelle la méthode statique "Deserialiser" sur les octets reçus
    /// </summary>
    [Serializable()]
    public class MessageReseau
    {
        private IPAddress ipEmetteur;
        private string texte;

        public IPAddress IpEmetteur { 
            get { return ipEmetteur;  }
            set { ipEmetteur = value; }
        }
        public string Texte { 
            get { return texte; }
            set { texte = value; }
        }

        public MessageReseau(IPAddress p_ipEmetteur, string p_texte)
        { 
            ipEmetteur = p_ipEmetteur;
            texte = p_texte;
        }

        /// formaliser la sérialisation de la MessageReseau
        /// <summary>
        /// Méthode permettant de sérialiser un message réseau;
        /// Par définition, il s'agit de prendre un objet (ce qui est complexe en terme de mémoire)
        /// et de le transformer en un flux d'octets;
        /// 
        /// Cette méthode sera utilisé côté émetteur.
        /// </summary>
        /// <param name="p_message">le message réseau</param>
        /// <returns>un flux d'octet</returns>
        public static byte[] Serialiser(MessageReseau p_message) { 
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms, Encoding.UTF8);
            // Leading flag distinguishes a null message from one whose fields are null;
            // Deserialiser reads it first and returns null when false.
            bw.Write(p_message != null);
            if (p_message != null)
            {
                // A null sender becomes a zero length, which Deserialiser turns back into null; an
                // IPv4 address gives 4 bytes and IPv6 gives 16.
                byte[] adresse = p_message.ipEmetteur == null ? new byte[0] : p_message.ipEmetteur.GetAddressBytes();
                bw.Write(adresse.Length);
                bw.Write(adresse);
                // Flag lets a null text survive the round trip; BinaryWriter cannot write a null
                // string.
                bw.Write(p_message.texte != null);
                if (p_message.texte != null)
                    bw.Write(p_message.texte);
            }
            // Flush before ToArray so buffered bytes reach the stream.
            bw.Flush();
            byte[] buffer = ms.ToArray(); 
            ms.Close(); 
            return buffer;
        }


        /// formaliser la désérialisation de la MessageReseau
        /// <summary>
        /// Méthode permettant de desérialiser un message réseau;
        /// Par définition, il s'agit de prendre un flux d'octets et de l'utiliser pour remplir
        /// les différents attributs du message réseau.
        /// 
        /// Cette méthode sera utilisé côté récepteur (ie: côté serveur)
        /// </summary>
        /// <param name="p_buffer">le flux d'octet reçu</param>
        /// <returns>le message réseau</returns>
        public static MessageReseau Deserialiser(byte[] p_buffer) { 
            MemoryStream ms = new MemoryStream(p_buffer);
            BinaryReader br = new BinaryReader(ms, Encoding.UTF8);
            MessageReseau message = null;
            if (br.ReadBoolean())
            {
                // Any length other than 4 or 16 makes the IPAddress constructor throw; a buffer
                // shorter than the fields throws EndOfStreamException.
                int longueur = br.ReadInt32();
                IPAddress ip = longueur > 0 ? new IPAddress(br.ReadBytes(longueur)) : null;
                // Fields are read in exactly the order Serialiser wrote them; changing one side
                // alone breaks the format.
                string contenu = br.ReadBoolean() ? br.ReadString() : null;
                message = new MessageReseau(ip, contenu);
            }
            ms.Close();
            return message; 
        }
    }
}
