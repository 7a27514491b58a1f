using System;

namespace Domain.Financeiro
{
    /// <summary>
    /// A bank account (or card account) of a company, tied to its ledger account.
    /// </summary>
    public class ContaCorrenteBO : BasicBO
    {
        private EmpresaBO empresa;

        public string Nome { get; set; }

        public int IdEmpresa { get; set; }

        public int? IdContaContabil { get; set; }

        /// <summary>
        /// Due day of a card account's bill.
        /// </summary>
        public int? DiaDeVencimento { get; set; }

        public EmpresaBO Empresa
        {
            get
            {
                if (empresa != null) return empresa;
                empresa = repositorio.Empresas.Consulta(IdEmpresa);
                if (empresa == null) throw new Exception($@"Empresa {IdEmpresa} não encontrada!");
                empresa.Repositorio = empresa.Repositorio ?? repositorio;
                return empresa;
            }
        }
    }
}
