/*
 * Gathers validation errors of Nexo business objects into one shared static string, and forces
 * pending WPF rendering. WypiszBledy appends to bledy and getBledy reads it. Text from successive
 * calls accumulates until other code assigns bledy.
 */
using InsERT.Mox.BusinessObjects;
using InsERT.Mox.ObiektyBiznesowe;
using InsERT.Mox.Validation;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Threading;

namespace NexoImporterFakturXML
{
    public static class Rozszerzenia
    {
        public static string bledy = null;
        static Action EmptyDelegate = delegate () { };

        /// <summary>
        /// The casts throw InvalidCastException if the object lacks IBusinessObject or
        /// IGetUnitOfWork. After its own errors, it appends those of every other business object
        /// taking part in its unit of work. Always returns true.
        /// </summary>
        internal static bool WypiszBledy(this IObiektBiznesowy obiektBiznesowy)
        {
            WypiszBledy((IBusinessObject)obiektBiznesowy);

            foreach (var bo in ((IGetUnitOfWork)obiektBiznesowy).UnitOfWork.Participants.OfType<IBusinessObject>().Where(bo => bo != obiektBiznesowy))
            {
                WypiszBledy(bo);
            }

            return true;
        }

        internal static bool WypiszBledy(this IBusinessObject obiektBiznesowy)
        {
            if (obiektBiznesowy != null)
            {
                foreach (var encjaZBledami in obiektBiznesowy.InvalidData)
                {
                    foreach (var blad in encjaZBledami.Errors)
                    {
                        // Entity errors are appended as the error text, then " na encjach:" and
                        // the entry's type name, with no separator before the next error.
                        bledy += blad.ToString();
                        bledy += " na encjach:" + encjaZBledami.GetType().Name;
                    }

                    foreach (var blad in encjaZBledami.MemberErrors)
                    {
                        bledy += blad.Key.ToString();
                        bledy += "\nNa polach: ";
                        // For a member key K with errors e1 and e2 on an entry of type T, this
                        // appends "K\nNa polach: T: e1, T: e2".
                        bledy += string.Join(", ", blad.Select(b => encjaZBledami.GetType().Name + ": " + b));
                    }
                }
            }

            return true;
        }

        internal static string getBledy()
        {
            return bledy;
        }

        public static void Refresh(this UIElement uiElement)
        {
            // Invoking an empty delegate at Render priority blocks until the dispatcher has run
            // queued work of that priority and above. Pending layout and drawing therefore catch
            // up before the caller continues.
            uiElement.Dispatcher.Invoke(DispatcherPriority.Render, EmptyDelegate);
        }
    }
}
