/*
 * The call filter: each criterion with the switch (Usar...) that turns it on. The lists start
 * empty, so a form that leaves them out still filters.
 */
using System;
using System.Collections.Generic;

namespace MireRo.Domain.ViewModel
{
    public class RecorderFilterVM
    {
        /// <summary>
        /// Lists are created here so that code reading them finds an empty list instead of null
        /// when the binder sets nothing.
        /// </summary>
        public RecorderFilterVM()
        {
            Datas = new List<DateTime>();
            Hora = new List<string>();
            Tipo = new List<string>();
            Duracoes = new List<int>();
        }

        /// <summary>
        /// Every Usar switch is a bool that defaults to false, so a criterion is off unless the
        /// form posts its switch as true.
        /// </summary>
        public bool UsarData { get; set; }
        public List<DateTime> Datas { get; set; }
        public bool UsarHora { get; set; }
        public List<string> Hora { get; set; }
        public bool UsarTipoDeLigacao { get; set; }
        public List<string> Tipo { get; set; }
        public bool UsarTipoDeCentral { get; set; }
        public string TipoDeCentral { get; set; }
        public bool UsarGravador { get; set; }
        public string Gravador { get; set; }
        public bool UsarNomeDoCanal { get; set; }
        public string Nome { get; set; }
        public bool UsarNumero { get; set; }
        public string Numero { get; set; }
        public bool UsarObservacao { get; set; }
        public string Observacao { get; set; }
        public bool UsarContato { get; set; }
        /// <summary>
        /// Contato is a non-nullable int, so it reads 0 when not posted.
        /// </summary>
        public int Contato { get; set; }
        public bool UsarDuracao { get; set; }
        /// <summary>
        /// The unit of the Duracoes values is not fixed here.
        /// </summary>
        public List<int> Duracoes { get; set; }
        /// <summary>
        /// UsarId governs three strings: a single IdCall and an IdInicial to IdFinal pair. They are
        /// kept as text, not numbers.
        /// </summary>
        public bool UsarId { get; set; }
        public string IdCall { get; set; }
        public string IdInicial { get; set; }
        public string IdFinal { get; set; }
    }
}
