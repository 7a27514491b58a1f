using System;

namespace DataTransfer.DTO
{
    /// <summary>
    /// The opening balance of a bank account.
    /// </summary>
    public class ImplantacaoDeSaldoEmContaCorrenteDTO
    {
        public DateTime Data { get; set; }

        public string Natureza { get; set; }

        public decimal Valor { get; set; }
    }
}
