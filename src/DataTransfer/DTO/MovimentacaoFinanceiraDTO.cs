/*
 * Flat, editable fields of a bank movement. The nullable Ids mark optional links to a document
 * type, a reconciliation, a financing contract, a grain sale contract or a transfer, while
 * company, account, partner, crop year and operation are always present.
 */
using System;

namespace DataTransfer.DTO
{
    /// <summary>
    /// The fields of a bank movement as the application edits them.
    /// </summary>
    public class MovimentacaoFinanceiraDTO
    {
        public int? CodigoDoTipoDeDocumento { get; set; }

        public DateTime Data { get; set; }

        public DateTime DataVencimento { get; set; }

        public string Descricao { get; set; }

        public int IdAnoAgricola { get; set; }

        public int IdClienteFornecedor { get; set; }

        public int? IdConciliacaoDeSaldo { get; set; }

        public int IdContaCorrente { get; set; }

        public int? IdContratoDeFinanciamento { get; set; }

        public int? IdContratoDeVendaDeGraos { get; set; }

        public int IdEmpresa { get; set; }

        public int IdOperacao { get; set; }

        /// <summary>
        /// Program prints this Id on each movement of a transfer.
        /// </summary>
        public int? IdTransferencia { get; set; }

        public string Natureza { get; set; }

        public string NomeFavorecido { get; set; }

        public string NumeroDoDocumento { get; set; }

        public string NumeroDoDocumentoBancario { get; set; }

        public string Origem { get; set; }

        public string Situacao { get; set; }

        /// <summary>
        /// A byte array, like BasicBO.TimeStamp, carried through unchanged.
        /// </summary>
        public byte[] TimeStamp { get; set; }

        public decimal Valor { get; set; }
    }
}
