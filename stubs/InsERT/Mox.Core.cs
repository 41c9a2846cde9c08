// Zastępnik (stand-in) SDK InsERT nexo Sfera - nie jest kodem InsERT; w pamięci, tylko to, czego używa program.
using System;
using System.Collections.Generic;
using System.Linq;
using InsERT.Moria.Sfera;
using InsERT.Mox.BusinessObjects;
using InsERT.Mox.EntityFrameworkSupport;
using InsERT.Mox.ObiektyBiznesowe;
using InsERT.Mox.Validation;

namespace InsERT.Mox.Core
{
    /// <summary>
    /// Wspólna część obiektów biznesowych: Zapisz() waliduje encję i dopiero bez błędów zachowuje ją w bazie firmy
    /// </summary>
    public abstract class ObiektBiznesowy<T> : IObiektBiznesowy<T> where T : Encja
    {
        internal readonly BazaFirmy Baza;
        private readonly JednostkaPracy jednostkaPracy;
        private bool zwolniony;

        internal ObiektBiznesowy(BazaFirmy baza, T dane)
        {
            Baza = baza;
            Dane = dane;
            jednostkaPracy = new JednostkaPracy(this);
        }

        public T Dane { get; }

        public IEnumerable<ITypedDataErrorInfo> InvalidData
        {
            get { return Encje().Where(e => e.MaBledy).Cast<ITypedDataErrorInfo>().ToList(); }
        }

        public IUnitOfWork UnitOfWork
        {
            get { return jednostkaPracy; }
        }

        public bool Zapisz()
        {
            if (zwolniony)
            {
                throw new ObjectDisposedException(GetType().Name);
            }

            lock (Baza)
            {
                foreach (Encja encja in Encje())
                {
                    encja.WyczyscBledy();
                }

                Waliduj();
                if (Encje().Any(e => e.MaBledy))
                {
                    return false;
                }

                Zachowaj();
                return true;
            }
        }

        public void Dispose()
        {
            zwolniony = true;
        }

        /// <summary>Encje obiektu, które mogą mieć błędy walidacji</summary>
        internal virtual IEnumerable<Encja> Encje()
        {
            return new Encja[] { Dane };
        }

        /// <summary>Sprawdza encję przed zapisem i dopisuje jej błędy</summary>
        internal abstract void Waliduj();

        /// <summary>Zachowuje encję w bazie firmy (nowej nadaje identyfikator)</summary>
        internal abstract void Zachowaj();
    }

    internal sealed class JednostkaPracy : IUnitOfWork
    {
        private readonly object uczestnik;

        internal JednostkaPracy(object uczestnik)
        {
            this.uczestnik = uczestnik;
        }

        public IEnumerable<object> Participants
        {
            get { return new[] { uczestnik }; }
        }
    }

    /// <summary>
    /// Menedżer encji jednego rodzaju: dostęp do nich przez Dane
    /// </summary>
    internal abstract class Menedzer<T>
    {
        internal readonly BazaFirmy Baza;

        internal Menedzer(BazaFirmy baza, List<T> lista)
        {
            Baza = baza;
            Dane = new DaneEncji<T>(lista);
        }

        public DaneEncji<T> Dane { get; }
    }
}
