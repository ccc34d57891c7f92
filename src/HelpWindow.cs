/*
 * Shows a paged help panel in which each page is one GameObject in pageContents and only the
 * current page is active. Page text comes from GameStrings, and a "n / total" counter is shown.
 * Awake records the page count and resets currentPage to -1, so Start opens page 1; nextPage and
 * previousPage then step one page at a time and enable or disable the Next and Previous buttons at
 * the ends. Pages are numbered from 1 while the array starts at 0, so page n lives at index n-1.
 * Escape is passed to the close button's click action.
 */
using UnityEngine;

public class HelpWindow : MonoBehaviour {
	public GameObject[] pageContents;
	public GameObject nextButton, previousButton, pageCount, headerString, closeButton;
	public GameObject p1Text1, p2Text1, p2Text2, p2Text3, p3Text1;
	
	/// <summary>
	/// -1 means no page is shown yet; Awake forces this value over anything set in the inspector.
	/// </summary>
	public int currentPage = -1;
	int numPages;
	
	void Awake() {
		numPages = pageContents.Length;
		currentPage = -1;
	}

	// Use this for initialization
	void Start () {
		// If goToPage already ran between Awake and Start, that page is kept instead of jumping to
		// page 1.
		if (currentPage == -1) {
		    goToPage(1);
		}
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            closeButton.GetComponent<BaseButton>().clickAction();
        }
	}

    public void goToPage(int n) {
        // Skips hiding when no page is shown yet (currentPage -1), so index -2 is never touched;
        // on the first goToPage(1) only index 0 is activated.
        if (currentPage > 0 && currentPage <= numPages) {
            pageContents[currentPage-1].SetActive(false);
        }
        // n must be in 1..numPages; for example n = 0 would index -1 and throw.
        pageContents[n-1].SetActive(true);
        currentPage = n;
        updateStrings(n);
        
        if (currentPage == numPages) {
            nextButton.GetComponent<BaseButton>().disable();
        }
        if (currentPage == 1) {
            previousButton.GetComponent<BaseButton>().disable();
        }
    }

    void updateStrings(int page) {
        // Only pages 1 to 3 have text; any other page leaves the labels unchanged, but the counter
        // below still updates. Page 3 clears the header.
        switch (page) {
            case 1:
                headerString.GetComponent<TextScript>().changeText(GameStrings.getHelp(0));
                p1Text1.GetComponent<TextScript>().changeText(GameStrings.getHelp(1));
                break;
            case 2:
                headerString.GetComponent<TextScript>().changeText(GameStrings.getHelp(2));
                p2Text1.GetComponent<TextScript>().changeText(GameStrings.getHelp(3));
                p2Text2.GetComponent<TextScript>().changeText(GameStrings.getHelp(4));
                p2Text3.GetComponent<TextScript>().changeText(GameStrings.getHelp(5));
                break;
            case 3:
                headerString.GetComponent<TextScript>().changeText(string.Empty);
                p3Text1.GetComponent<TextScript>().changeText(GameStrings.getHelp(6));
                break;
            default:
                break;
        }
        
        // Reads the currentPage field, not the page argument, so callers set currentPage before
        // calling; page 2 of 3 gives "2 / 3".
        pageCount.GetComponent<TextScript>().changeText(currentPage.ToString() + " / " + numPages.ToString());
    }

    /// <summary>
    /// Assumes currentPage is below numPages; the Next button is disabled on the last page to keep
    /// to this.
    /// </summary>
    public void nextPage() {
        pageContents[currentPage-1].SetActive(false);
        currentPage++;
        pageContents[currentPage-1].SetActive(true);
        updateStrings(currentPage);

        // After leaving page 1 there is always a previous page.
        previousButton.GetComponent<BaseButton>().enable();

        if (currentPage == numPages) {
            nextButton.GetComponent<BaseButton>().disable();
        }
    }

    public void previousPage() {
        pageContents[currentPage-1].SetActive(false);
        currentPage--;
        pageContents[currentPage-1].SetActive(true);
        updateStrings(currentPage);

        nextButton.GetComponent<BaseButton>().enable();

        if (currentPage == 1) {
            previousButton.GetComponent<BaseButton>().disable();
        }
    }
}
