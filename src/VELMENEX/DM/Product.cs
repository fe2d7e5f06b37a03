/*
 * Exposes a fixed set of product entries as static properties, each looked up by name through
 * Manager.GetDataByName.
 */
using UnityEngine;
using DG.Tweening;
using VELMENEX.DevKit.Game.IAP;
namespace VELMENEX.DM {
    public class Product {

        /// <summary>
        /// Expression-bodied, so every read repeats the lookup instead of caching it, and each
        /// string is checked against Manager's names only when read.
        /// </summary>
        public static Data _礼包1 => Manager.GetDataByName( "礼包1" );
        public static Data _礼包6 => Manager.GetDataByName( "礼包6" );
        public static Data _礼包12 => Manager.GetDataByName( "礼包12" );
        public static Data _金币1 => Manager.GetDataByName( "金币1" );
        public static Data _金币5 => Manager.GetDataByName( "金币5" );
        public static Data _金币15 => Manager.GetDataByName( "金币15" );
        public static Data _金币30 => Manager.GetDataByName( "金币30" );
        public static Data _VIP15 => Manager.GetDataByName( "VIP15" );
        public static Data _id_9 => Manager.GetDataByName( "id_9" );
    }
}
