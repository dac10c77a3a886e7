/*
 * Serializable proxy settings. The username and password are both held encrypted through
 * ConfigSettings.Encrypt and decrypted on every property read. Server, domain, port and the
 * authentication flag are stored as plain values.
 */
using System;

namespace OCSPMonDataLib.Config
{
    [Serializable]
	public class ProxySettings
	{
        private string m_proxyDomain = "";
        private string m_proxyServer = "";
        private int m_proxyPort = 1234;
        private string m_username = "";
        /// <summary>
        /// Like m_username, this holds Encrypt output, so code reading the field directly sees
        /// base64 ciphertext.
        /// </summary>
        private string m_password = "";
        private bool m_authenticationRequired;

        public string Password {
            get { return ConfigSettings.Decrypt(m_password); }
            set { m_password = ConfigSettings.Encrypt(value); }
        }

        public string Username {
            get { return ConfigSettings.Decrypt(m_username); }
            set { m_username = ConfigSettings.Encrypt(value); }
        }

        public bool AuthenticationRequired {
            get { return m_authenticationRequired;   }
            set { m_authenticationRequired = value;  }
        }

        public int ProxyPort {
            get { return m_proxyPort;  }
            set { m_proxyPort = value;  }
        }

        public string ProxyServer {
            get { return m_proxyServer;  }
            set { m_proxyServer = value; }
        }

        public string ProxyDomain {
            get { return m_proxyDomain; }
            set { m_proxyDomain = value;}
        }

        /// <summary>
        /// Encrypts both credentials here directly rather than through the properties, with the
        /// same result. A null or empty credential is stored as "".
        /// </summary>
        public void setProxyDetails(string domain, string server, int port, bool authenticationRequired, string username, string password) {
            m_proxyDomain = domain;
            m_proxyServer = server;
            m_proxyPort = port;
            m_authenticationRequired = authenticationRequired;
            m_username = ConfigSettings.Encrypt(username);
            m_password = ConfigSettings.Encrypt(password);
        }
        
	}
}
