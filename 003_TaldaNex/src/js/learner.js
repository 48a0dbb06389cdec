// Calls an action of /handlers/learner.ashx with the given values and returns its answer.
function learner(action, values) {
    var body = 'action=' + action;
    for (var name in values) body += '&' + name + '=' + encodeURIComponent(values[name]);
    var request = new XMLHttpRequest();
    request.open('POST', '/handlers/learner.ashx', false);
    request.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
    request.send(body);
    if (request.status == 403) location.href = '/login?redirect=' + encodeURIComponent(location.pathname);
    return request.responseText;
}

// The search box of the masters: the keyword and the checked type go to the search page.
function searchbox() {
    var profile = document.querySelector('input[name=searchtype][value$=rd_profile]');
    location.href = '/handlers/learner.ashx?action=search&type=' + (profile && profile.checked ? 'profile' : 'course')
        + '&keyword=' + encodeURIComponent(document.getElementById('txt_searchkeyword').value);
    return false;
}

// The course's stars: the learner's own rating (GetRatingInfo), a click saves another (SaveRatingInfo).
function starrating(id) {
    var span = document.getElementById(id);
    if (!span || span.getAttribute('user_id') == '0' || span.getAttribute('status') == 'saved') return;
    var current = parseInt(learner('getrating', { courseid: span.getAttribute('course_id') })) || 0;
    span.innerHTML = '';
    for (var i = 1; i <= 5; i++) {
        var star = document.createElement('a');
        star.href = 'javascript:void(0)';
        star.innerHTML = i <= current ? '&#9733;' : '&#9734;';
        star.setAttribute('rating', i);
        star.onclick = function () {
            learner('rate', { courseid: span.getAttribute('course_id'), rating: this.getAttribute('rating'), comment: '' });
            starrating(id);
        };
        span.appendChild(star);
    }
}

// The lesson player: plays a lesson (a YouTube link in the frame, else the video service's file),
// saves the seconds watched and keeps the learner's notes of the lesson.
var player = {};
function lessonplayer(youtubeDiv, frame, videoDiv, lessonSpan, noteSpan) {
    player = { youtubeDiv: youtubeDiv, frame: frame, videoDiv: videoDiv, lessonSpan: lessonSpan, noteSpan: noteSpan, saved: 0 };
    var video = document.getElementById('lessonvideo');
    if (video) video.ontimeupdate = function () {
        if (video.currentTime - player.saved >= 5 || video.ended) {
            player.saved = video.currentTime;
            learner('progress', { videoid: player.lesson, seconds: video.currentTime.toFixed(2) });
        }
    };
    var lesson = document.getElementById(lessonSpan).innerHTML;
    if (lesson) video_lessons(lesson, '', '', '');
}

function video_lessons(videoId, hashedId, title, percentage) {
    var lesson = JSON.parse(learner('lesson', { videoid: videoId }))[0];
    if (!lesson) return;
    player.lesson = videoId;
    player.duration = lesson.Duration;
    player.saved = 0;
    document.getElementById(player.lessonSpan).innerHTML = videoId;
    var youtube = document.getElementById(player.youtubeDiv), video = document.getElementById(player.videoDiv);
    if (lesson.VideoLink) {
        if (youtube) { youtube.style.display = 'block'; document.getElementById(player.frame).src = lesson.VideoLink; }
        if (video) video.style.display = 'none';
    } else if (lesson.hashed_Id) {
        if (video) { video.style.display = 'block'; document.getElementById('lessonvideo').src = videoServiceUrl + '/medias/' + lesson.hashed_Id + '/file'; }
        if (youtube) youtube.style.display = 'none';
    }
    // The lesson is named as current, and the forward button leads to the lesson after it in the list.
    var items = document.querySelectorAll('[id*=div_video_data][onclick]'), forward = document.querySelector('[id$=button_forwardonestep]');
    for (var i = 0; i < items.length; i++)
        if (items[i].getAttribute('onclick').indexOf('video_lessons(' + videoId + ',') == 0) {
            if (title) document.querySelector('[id$=divCurrentVideoProgressingTitle]').innerHTML = '<i class="fa fa-caret-right"></i>' + title.replace(/&/g, '&amp;').replace(/</g, '&lt;');
            document.querySelector('[id$=divCurrentVideoProgressPercentage]').innerHTML = percentage || items[i].querySelector('[id*=divpercentage]').innerHTML;
            var next = items[i + 1];
            if (forward) forward.onclick = next ? function () { next.onclick(); } : null;
        }
    note_list();
}

// A YouTube frame tells no time: the learner marks the lesson watched to its end.
function lessonwatched() {
    learner('progress', { videoid: player.lesson, seconds: player.duration || '1' });
    location.reload();
}

function note_list() {
    var notes = JSON.parse(learner('notes', { lessonid: player.lesson })), html = '';
    for (var i = 0; i < notes.length; i++)
        html += '<p>' + notes[i].Note.replace(/</g, '&lt;') + ' <a href="javascript:void(0)" onclick="note_edit(' + notes[i].Note_Id + ')">Editar</a>'
            + ' <a href="javascript:void(0)" onclick="note_delete(' + notes[i].Note_Id + ')">Borrar</a></p>';
    document.getElementById('notelist').innerHTML = html;
}

function note_save() {
    var id = document.getElementById(player.noteSpan);
    learner('notesave', { lessonid: player.lesson, noteid: id.innerHTML, notes: document.getElementById('notetext').value });
    id.innerHTML = '0';
    document.getElementById('notetext').value = '';
    note_list();
}

function note_edit(noteId) {
    var note = JSON.parse(learner('note', { noteid: noteId }))[0];
    document.getElementById(player.noteSpan).innerHTML = noteId;
    document.getElementById('notetext').value = note.Note;
}

function note_delete(noteId) {
    learner('notedelete', { noteid: noteId });
    note_list();
}

// The forum topic: a comment on the topic, the responses of a comment listed and answered.
function comment(button) {
    learner('comment', { topicid: button.getAttribute('topic_id'), text: document.getElementById(commentBox).value });
    location.reload();
}

function replies(link) {
    var box = link.parentNode, list = JSON.parse(learner('replies', { commentid: box.getAttribute('comment_id') })), html = '';
    for (var i = 0; i < list.length; i++)
        html += '<p>' + list[i].UserName.replace(/</g, '&lt;') + ': ' + list[i].Description.replace(/</g, '&lt;') + '</p>';
    box.querySelector('.responses').innerHTML = html + document.getElementById(dummyResponse).innerHTML;
}

function addcomment(button) {
    var box = button.parentNode;
    while (!box.getAttribute('comment_id')) box = box.parentNode;
    learner('reply', { commentid: box.getAttribute('comment_id'), text: box.querySelector('.comment-response-text').value });
    replies(box.querySelector('a'));
}
