/*
 * Wraps invoice trade items so they can be handed out and serialized. InvoiceTradeItems holds an
 * array of iXML.TradeItem, and the nested InvoiceTradeItem holds a single item. Each class saves
 * its state under one fixed key in GetObjectData and reads it back under that same key in its
 * protected serialization constructor. The keys are "TradeItems" for the array and "Item" for one
 * item.
 */
using System;
using System.Runtime.Serialization;

namespace AlviNia
{
    internal partial class XML
    {
        public partial class InvoiceTradeItems
        {
            public InvoiceTradeItems()
            {
            }

            /// <summary>
            /// Keeps the caller's array, so set_Item writes land in it (VB passed it ByRef).
            /// </summary>
            public InvoiceTradeItems(ref iXML.TradeItem[] TradeItems)
            {
                // Only the array reference is stored, so the wrapper and the caller share one
                // array, and element writes made through Items show up in the caller's array.
                _TradeItems = TradeItems;
            }

            protected InvoiceTradeItems(SerializationInfo info, StreamingContext context)
            {
                // The key must match the one GetObjectData writes. After deserialization the array
                // is a new one, no longer shared with any caller.
                _TradeItems = (iXML.TradeItem[])info.GetValue("TradeItems", typeof(iXML.TradeItem[]));
            }

            public iXML.TradeItem[] Items
            {
                get
                {
                    return _TradeItems;
                }
            }

            public int ItemCount
            {
                get
                {
                    // A wrapper made with the parameterless constructor has no array, so this
                    // reports 0 instead of throwing on a null Length.
                    return _TradeItems == null ? 0 : _TradeItems.Length;
                }
            }

            public void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                info.AddValue("TradeItems", _TradeItems);
            }

            public partial class InvoiceTradeItem
            {
                public InvoiceTradeItem()
                {
                }

                /// <summary>
                /// A copy of the item: edits reach the invoice through set_Item or
                /// set_Invoice_TradeItem.
                /// </summary>
                public InvoiceTradeItem(ref iXML.TradeItem TradeItem)
                {
                    _T_Item = TradeItem;
                }

                protected InvoiceTradeItem(SerializationInfo info, StreamingContext context)
                {
                    // Reads back the value GetObjectData stored under "Item", so both methods must
                    // keep that key in step.
                    _T_Item = (iXML.TradeItem)info.GetValue("Item", typeof(iXML.TradeItem));
                }

                public iXML.TradeItem Item
                {
                    get
                    {
                        return _T_Item;
                    }
                }

                public string PositionNumber_LineID
                {
                    get
                    {
                        return _T_Item.PositionNumber_LineID;
                    }
                    set
                    {
                        // The write changes this wrapper's _T_Item, which Item then returns, while
                        // the invoice itself is reached only as the summary above describes.
                        _T_Item.PositionNumber_LineID = value;
                    }
                }

                public void GetObjectData(SerializationInfo info, StreamingContext context)
                {
                    info.AddValue("Item", _T_Item);
                }
            }
        }
    }
}
