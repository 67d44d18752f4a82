/*
 * Keeps mock printers in a private List and forwards every IList member to it unchanged, so
 * indexing, counting and removal behave exactly as List does; RefreshList and UpdateStatus do
 * nothing, so the contents change only when callers add or remove printers.
 */
using System;
using System.Collections.Generic;

namespace Torlafen.Print.Mock
{
    public class MockPrinterCollection : IList<ITorlafenPrinter>
    {
        IList<ITorlafenPrinter> Printers { get; } = new List<ITorlafenPrinter>();

        public int Count => Printers.Count;

        public bool IsReadOnly => Printers.IsReadOnly;

        public ITorlafenPrinter this[int index]
        {
            get => Printers[index]; 
            set => Printers[index] = value;
        }

        public void Add(ITorlafenPrinter item)
        {
            Printers.Add(item);
        }

        public void Clear()
        {
            Printers.Clear();
        }

        /// <summary>
        /// Matching uses each printer's Equals; for MockTorlafenPrinter two separate objects of the
        /// same runtime type and PrinterName count as equal, so Contains, IndexOf and Remove can
        /// match the first such object rather than the exact one passed.
        /// </summary>
        public bool Contains(ITorlafenPrinter item)
        {
            return Printers.Contains(item);
        }

        public void CopyTo(ITorlafenPrinter[] array, int arrayIndex)
        {
            Printers.CopyTo(array, arrayIndex);
        }

        public IEnumerator<ITorlafenPrinter> GetEnumerator()
        {
            return Printers.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return Printers.GetEnumerator();
        }

        public int IndexOf(ITorlafenPrinter item)
        {
            return Printers.IndexOf(item);
        }

        public void Insert(int index, ITorlafenPrinter item)
        {
            Printers.Insert(index, item);
        }

        public void RefreshList()
        {
        }

        public bool Remove(ITorlafenPrinter item)
        {
            return Printers.Remove(item);
        }

        public void RemoveAt(int index)
        {
            Printers.RemoveAt(index);
        }

        public void UpdateStatus()
        {
        }
    }
}
