/*
 * Four fixed instances with Ids 1 to 4. The private constructor allows no others, so code compares
 * these instances by reference or by Id.
 */
namespace Constants.VO
{
    /// <summary>
    /// The kinds of financial operation a bank movement can record.
    /// </summary>
    public class OperacaoFinanceiraVO
    {
        public static readonly OperacaoFinanceiraVO Pagamento = new OperacaoFinanceiraVO(1);
        public static readonly OperacaoFinanceiraVO Recebimento = new OperacaoFinanceiraVO(2);
        public static readonly OperacaoFinanceiraVO AdiantamentoDeCliente = new OperacaoFinanceiraVO(3);
        public static readonly OperacaoFinanceiraVO LiberacaoDeFinanciamento = new OperacaoFinanceiraVO(4);

        private OperacaoFinanceiraVO(int id)
        {
            Id = id;
        }

        public int Id { get; }
    }
}
