using System;

/// <summary>
/// The player's coins. The balance lives in the saved PlayerStatisticData, so every change is
/// saved with the rest of the progress.
/// </summary>
public class Wallet
{
    #region Properties

    public static Wallet Instance { get; private set; }

    public decimal Amount
    {
        get { return PlayerStatistic.Instance.Data.CoinsAmount; }
    }

    #endregion Properties


    #region Events

    public event Action<decimal> OnUpdate;

    #endregion Events


    #region Constructor

    static Wallet()
    {
        Instance = new Wallet();
    }

    #endregion Constructor


    #region Methods

    /// <summary>
    /// A change that would take the balance below 0 calls onFail and changes nothing; otherwise
    /// the new balance is saved, reported through OnUpdate and passed to onSuccess.
    /// </summary>
    public void Update(decimal change, Action<decimal> onSuccess, Action onFail)
    {
        decimal balance = Amount + change;
        if (balance < 0)
        {
            if (onFail != null)
            {
                onFail();
            }
            return;
        }

        PlayerStatistic.Instance.Data.CoinsAmount = balance;
        PlayerStatistic.Instance.Save();

        if (OnUpdate != null)
        {
            OnUpdate(balance);
        }
        if (onSuccess != null)
        {
            onSuccess(balance);
        }
    }

    #endregion Methods
}
