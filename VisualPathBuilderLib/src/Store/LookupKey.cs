/*
 * Keys certificate lookups by subject name plus a duplicate number, so several certificates
 * sharing one subject get distinct keys; equality matches names through Equivalent and numbers
 * exactly.
 */
using System;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;

namespace VisualPathBuilderLib.Store
{
	public class LookupKey
	{
		private X509Name m_subjectName;
		private int m_dupNum;

		public LookupKey(X509Name name, int duplicateNum)
		{

			m_subjectName = name;
			m_dupNum = duplicateNum;
		}


        public X509Name SubjectName
        {
            get { return m_subjectName; }
            set { m_subjectName = value; }
        }

        public int DupNum
        {
            get { return m_dupNum; }
            set { m_dupNum = value; }
        }


        public override int GetHashCode()
		{
		      int hashCode = 0;
                
			  // Only the attribute types are hashed: Equals compares the values whatever their
			  // case, spacing and string type, which the encoded bytes keep.
			  foreach (DerObjectIdentifier oid in m_subjectName.GetOidList())
			  {
				  hashCode ^= oid.GetHashCode();
			  }
			  // Mixing in the duplicate number separates same-name entries; for example, numbers 0
			  // and 1 differ only in the lowest hash bit.
			  hashCode ^= m_dupNum;
			  

			  return hashCode;
		}
		public override bool Equals(Object obj)
		{
			// obj must be a non-null LookupKey, since the cast and the DupNum read assume one.
			LookupKey o = (LookupKey)obj;

			if (o.DupNum == m_dupNum && o.SubjectName.Equivalent(m_subjectName))
			{
				return true;
			}
			else 
				return false;
		}
	}
}
