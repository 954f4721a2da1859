// Boo.Lang, the Boo runtime that decompiled UnityScript calls: Hash as called
using System.Collections;

namespace Boo.Lang
{
	public class Hash : Hashtable
	{
	}
}
