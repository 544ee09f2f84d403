/*
 * Stores a product that is kept after purchase, adding a list of unlock-condition strings to the
 * base ProductInfo. The XML and MessagePack attributes let the same type round-trip through both
 * formats. The parameterless constructor serves deserializers, one constructor builds from
 * separate fields, and the other copies from the server-side type of the same name.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using MsgPack.Serialization;
using MsgPack;

namespace LANTAVAN.Server.Core.LocalData
{

	[Serializable()]
	[XmlType(AnonymousType=true, Namespace="localdata.core.server.lantavan/1.0")]
	[XmlRoot(Namespace="localdata.core.server.lantavan/1.0", IsNullable=false)]
	public class DurableProductInfo : ProductInfo {

		public DurableProductInfo()
		{
		}

		/// <summary>
		/// The base call takes storeIds second, unlike this constructor's order. The unlock list is
		/// stored as given and may be null.
		/// </summary>
		public DurableProductInfo(string productId, string name, List<string> prices, List<string> stores, List<string> unlock, List<string> storeIds = null) : base(productId, storeIds, name, prices, stores)
		{
			UnlockConditions = unlock;
		}

		public DurableProductInfo(LANTAVAN.Server.Core.ServerData.DurableProductInfo serverInfo) : base(serverInfo)
		{
			// The server list is copied into a new list, so later edits to either list do not
			// affect the other; a null list becomes an empty one.
			UnlockConditions = serverInfo.UnlockConditions != null ? new List<string>(serverInfo.UnlockConditions) : new List<string>();
		}

		/// <summary>
		/// The setter is private, so after construction only a deserializer can assign the list; 10
		/// is its MessagePack member key.
		/// </summary>
		[XmlArray("unlockConditions"), XmlArrayItem("unlockCondition", typeof(string))]
		[MessagePackMemberAttribute(10)]
		public List<string> UnlockConditions { get; private set;}
	}
}
