/// <summary>
/// Per-row state: the mail, its selected flag and the index passed to MailSystem.onSelectMail.
/// </summary>
public class MailItemData
{
    public MailData mMailData;
    public bool mIsSelected;
    public int mIndex;
}
