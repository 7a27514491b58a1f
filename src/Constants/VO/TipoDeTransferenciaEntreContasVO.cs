/*
 * Ten fixed instances with Ids 1 to 10, each held in a public static field. The private
 * constructor stops any others from being made. Tipo turns a stored int Id back into its instance
 * by scanning the private array.
 */
using System.Linq;

namespace Constants.VO
{
    /// <summary>
    /// The kinds of transfer between two bank accounts.
    /// </summary>
    public class TipoDeTransferenciaEntreContasVO
    {
        public static readonly TipoDeTransferenciaEntreContasVO TransferenciaMesmaEmpresa = new TipoDeTransferenciaEntreContasVO(1);
        public static readonly TipoDeTransferenciaEntreContasVO TransferenciaEntreEmpresas = new TipoDeTransferenciaEntreContasVO(2);
        public static readonly TipoDeTransferenciaEntreContasVO Emprestimo = new TipoDeTransferenciaEntreContasVO(3);
        public static readonly TipoDeTransferenciaEntreContasVO DevolucaoDeEmprestimo = new TipoDeTransferenciaEntreContasVO(4);
        public static readonly TipoDeTransferenciaEntreContasVO Retirada = new TipoDeTransferenciaEntreContasVO(5);
        public static readonly TipoDeTransferenciaEntreContasVO Deposito = new TipoDeTransferenciaEntreContasVO(6);
        public static readonly TipoDeTransferenciaEntreContasVO DevolucaoDeCheques = new TipoDeTransferenciaEntreContasVO(7);
        public static readonly TipoDeTransferenciaEntreContasVO Aplicacao = new TipoDeTransferenciaEntreContasVO(8);
        public static readonly TipoDeTransferenciaEntreContasVO Resgate = new TipoDeTransferenciaEntreContasVO(9);
        public static readonly TipoDeTransferenciaEntreContasVO PagamentoDeCartao = new TipoDeTransferenciaEntreContasVO(10);

        /// <summary>
        /// Static initializers run in the order they are written, so this array must stay below the
        /// ten fields. If it were moved above them, it would capture ten nulls.
        /// </summary>
        private static readonly TipoDeTransferenciaEntreContasVO[] tipos =
        {
            TransferenciaMesmaEmpresa, TransferenciaEntreEmpresas, Emprestimo, DevolucaoDeEmprestimo, Retirada,
            Deposito, DevolucaoDeCheques, Aplicacao, Resgate, PagamentoDeCartao
        };

        private TipoDeTransferenciaEntreContasVO(int id)
        {
            Id = id;
        }

        public int Id { get; }

        /// <summary>
        /// The type with the given Id, or null when there is none.
        /// </summary>
        public static TipoDeTransferenciaEntreContasVO Tipo(int id)
        {
            // A linear scan. For example, Tipo(3) gives Emprestimo, while Tipo(0) or Tipo(11)
            // gives null.
            return tipos.FirstOrDefault(t => t.Id == id);
        }
    }
}
