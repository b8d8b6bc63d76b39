/*
 * Data holders for social-platform results: an age-authentication record and a user profile. The
 * record's date starts as the construction time and is replaced when init parses AuthenticatedAt.
 */
using System;
using Ixmezo;

namespace Ixmezo
{
    public class AgeAuthInfo{

        public long userId;
        public string AuthenticatedAt;
        public string CI;
		
		private DateTime authDate;
		
		public AgeAuthInfo()
		{
			authDate = DateTime.Now ;
		}
		/// <summary>
		/// DateTime.Parse throws on null or unparseable text, so call this only after
		/// AuthenticatedAt has been filled.
		/// </summary>
		public void init ()
		{
			authDate = DateTime.Parse (AuthenticatedAt);
		}
		
		
		public DateTime getAuthDate()
		{
			return authDate;
		}
		

		/// <summary>
		/// Counts whole days elapsed and truncates the remainder. For example, 1 day and 23 hours
		/// gives 1.
		/// </summary>
		public int getOverDate()
		{
			
			return (DateTime.Now - authDate).Days;
		}

    }

    public class User{

        public UnityEngine.Texture2D photoTexture;
        public bool isBlockMessage;
        public int remainingInviteCount;
        public int remainingGroupMsgCount;
        public string userID = string.Empty;
        public string nickName = string.Empty;
        public string photoUrl = string.Empty;
        public bool isSupported = true;
        public string uuId = string.Empty;
        public string serviceUserId = string.Empty;
        public string talkOs = string.Empty;

    }

}
