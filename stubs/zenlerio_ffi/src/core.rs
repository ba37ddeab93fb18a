//! The in-memory "server and client" that the stand-in keeps: accounts, rooms, their events,
//! and the observers that are told about every change. One state serves every client in the
//! process, so two signed-in clients can talk to each other.

use std::collections::{HashMap, HashSet};
use std::sync::Mutex;
use std::time::{SystemTime, UNIX_EPOCH};

use crate::ffi::{err, next_id, Arg, Error, Listener, Res};
use crate::wire::{encode_vec, Writer};

pub const INVALID_CREDENTIALS: i32 = 1;
pub const SERVER_NOT_FOUND: i32 = 4;
pub const NETWORK: i32 = 6;
pub const NOT_LOGGED_IN: i32 = 7;
pub const INVALID_SESSION: i32 = 8;
pub const INVALID_RECOVERY_KEY: i32 = 9;
pub const WEAK_PASSPHRASE: i32 = 10;
pub const WEAK_PASSWORD: i32 = 11;
pub const USERNAME_TAKEN: i32 = 12;
pub const INVALID_INVITE_CODE: i32 = 13;
pub const INVALID_PIN: i32 = 15;
pub const INVALID_NAME: i32 = 16;
pub const FILE_TOO_LARGE: i32 = 17;
pub const LIVE_LOCATION_ENDED: i32 = 18;
pub const OTHER: i32 = 19;

/// The largest upload the stand-in's server accepts.
pub const MAX_UPLOAD: u64 = 100 * 1024 * 1024;
/// How many events a timeline shows at first, and how many more each backwards page adds.
pub const PAGE: usize = 20;

/// Where a page back from `since` begins, given the times of everything that can be shown, and
/// whether it reaches the start.
pub fn page_back(mut times: Vec<u64>, since: u64) -> (u64, bool) {
    times.retain(|t| *t < since);
    times.sort_unstable();
    if times.len() <= PAGE { (0, true) } else { (times[times.len() - PAGE], false) }
}

/// A name for an image from its first bytes, as the sender's file had.
pub fn image_name(data: &[u8]) -> String {
    let kind = match data {
        [0x89, b'P', b'N', b'G', ..] => "png",
        [0xFF, 0xD8, 0xFF, ..] => "jpg",
        [b'G', b'I', b'F', b'8', ..] => "gif",
        [b'R', b'I', b'F', b'F', _, _, _, _, b'W', b'E', b'B', b'P', ..] => "webp",
        [b'B', b'M', ..] => "bmp",
        _ => "bin",
    };
    format!("image.{kind}")
}

pub fn now_ms() -> u64 {
    SystemTime::now().duration_since(UNIX_EPOCH).map(|d| d.as_millis() as u64).unwrap_or(0)
}

#[derive(Clone)]
pub struct Prefs {
    pub onboarding_done: bool,
    pub chat_look: i32,
    pub notification: i32,
    pub location: i32,
    pub presence: bool,
    pub typing: bool,
    pub receipts: bool,
    pub screenshots: bool,
}

impl Default for Prefs {
    fn default() -> Prefs {
        Prefs { onboarding_done: false, chat_look: 2, notification: 1, location: 1, presence: true, typing: true, receipts: true, screenshots: false }
    }
}

#[derive(Default, Clone)]
pub struct AppLock {
    pub pin: Option<String>,
    pub biometrics: bool,
    pub timeout: u32,
    pub wipe: bool,
    pub failed: u32,
    pub blocked_until: u64,
}

pub struct User {
    pub id: String,
    /// The salted hash of the password; None once the account is deleted.
    pub password: Option<String>,
    pub display_name: String,
    pub avatar: Option<String>,
    pub prefs: Prefs,
    pub blocked: Vec<String>,
    pub devices: Vec<Device>,
    pub status: Option<(String, Option<u64>)>,
    pub last_active: u64,
    pub lock: AppLock,
    /// The recovery key, once recovery is set up; setting it up creates the identity.
    pub recovery_key: Option<String>,
    pub has_identity: bool,
    /// How often the identity was reset; others trust the identity they verified.
    pub identity_resets: u32,
    pub trusted: HashMap<String, u32>,
    pub acknowledged: HashMap<String, u32>,
    pub feed_rooms: Vec<String>,
    pub pushers: Vec<String>,
}

/// A signed-in session of an account.
pub struct Device {
    pub id: String,
    pub name: Option<String>,
    pub token: String,
    pub last_seen: u64,
    pub verified: bool,
}

impl User {
    pub fn new(id: &str, password: Option<String>, display_name: &str) -> User {
        User {
            id: id.to_string(), password, display_name: display_name.to_string(), avatar: None, prefs: Prefs::default(),
            blocked: Vec::new(), devices: Vec::new(), status: None, last_active: now_ms(), lock: AppLock::default(),
            recovery_key: None, has_identity: false, identity_resets: 0, trusted: HashMap::new(),
            acknowledged: HashMap::new(), feed_rooms: Vec::new(), pushers: Vec::new(),
        }
    }
    pub fn device(&self, id: &str) -> Option<&Device> {
        self.devices.iter().find(|d| d.id == id)
    }
    /// The status until the end it was set for.
    pub fn current_status(&self) -> Option<(String, Option<u64>)> {
        self.status.clone().filter(|(_, until)| until.map_or(true, |u| u > now_ms()))
    }
}

/// Someone sharing their live location in a room.
pub struct LiveShare {
    pub user: String,
    pub room: String,
    pub ends: u64,
    pub location: Option<(f64, f64, Option<f64>)>,
    pub updated: Option<u64>,
    /// The LiveLocation event in the room that shows this share.
    pub event: String,
}

/// A verification between one client and the clients it asked.
pub struct Flow {
    pub from: u64,
    pub from_user: String,
    pub to_user: String,
    pub targets: Vec<u64>,
    pub accepted_by: Option<u64>,
    pub confirmed: Vec<u64>,
    /// Who ended it and why, when it ended without both sides confirming.
    pub cancelled: Option<(u64, String)>,
}

impl Flow {
    pub fn is_self(&self) -> bool {
        self.from_user == self.to_user
    }
    /// The step a side sees now (VerificationStep tags).
    pub fn step(&self, side: u64) -> i32 {
        if self.cancelled.is_some() {
            8
        } else if let Some(other) = self.accepted_by {
            let both = self.confirmed.contains(&self.from) && self.confirmed.contains(&other);
            if both { 7 } else if self.confirmed.contains(&side) { 6 } else { 5 }
        } else if side == self.from {
            1
        } else {
            2
        }
    }
}

pub struct Feed {
    pub client: u64,
    pub rooms: Vec<String>,
    /// The time of the oldest post loaded: the feed shows every post since.
    pub since: u64,
}

#[derive(Clone)]
pub enum Content {
    Text { body: String },
    Image { caption: Option<String>, source: String, name: String, size: u64 },
    Video { caption: Option<String>, source: String, thumbnail: Option<String>, width: u32, height: u32, duration: u64, size: u64, mime: String },
    Audio { source: String, caption: String, duration: u64, waveform: Vec<u16>, voice: bool },
    File { source: String, name: String, size: u64, mime: String },
    Location { geo_uri: String, description: Option<String> },
    LiveLocation { live: bool, geo_uri: Option<String> },
    Redacted,
    Membership { user: String, name: Option<String>, change: i32 },
    DisplayName { user: String, old: Option<String>, new: Option<String> },
    RoomName(Option<String>),
    RoomTopic(Option<String>),
    RoomAvatar,
    RoomCreated,
}

impl Content {
    pub fn is_state(&self) -> bool {
        matches!(self, Content::Membership { .. } | Content::DisplayName { .. } | Content::RoomName(_) | Content::RoomTopic(_) | Content::RoomAvatar | Content::RoomCreated)
    }
    pub fn is_media(&self) -> bool {
        matches!(self, Content::Image { .. } | Content::Video { .. })
    }
}

#[derive(Clone)]
pub struct Event {
    pub id: String,
    pub sender: String,
    pub ts: u64,
    pub content: Content,
    pub edited: bool,
    pub reactions: Vec<(String, Vec<String>)>,
    pub reply_to: Option<String>,
    pub mentions: Vec<String>,
}

impl Event {
    /// Adds the user's reaction with this key, or takes it back; true when it is there now.
    pub fn toggle_reaction(&mut self, key: String, user: &str) -> bool {
        let added = match self.reactions.iter_mut().find(|(k, _)| *k == key) {
            Some((_, users)) if users.iter().any(|u| u == user) => { users.retain(|u| u != user); false }
            Some((_, users)) => { users.push(user.to_string()); true }
            None => { self.reactions.push((key, vec![user.to_string()])); true }
        };
        self.reactions.retain(|(_, users)| !users.is_empty());
        added
    }
}

#[derive(Clone, Copy, PartialEq, Eq)]
pub enum Membership {
    Joined,
    Invited,
}

#[derive(Clone)]
pub struct Member {
    pub user: String,
    pub membership: Membership,
    /// 1 admin, 2 moderator, 3 member: the wire's Role tags.
    pub role: i32,
    pub inviter: Option<String>,
}

pub struct Room {
    pub id: String,
    pub name: String,
    pub topic: Option<String>,
    pub avatar: Option<String>,
    pub direct: bool,
    pub members: Vec<Member>,
    pub events: Vec<Event>,
    /// How many of the room's events each member has read.
    pub read: HashMap<String, usize>,
    /// How far others see each member has read: it moves only while the member sends receipts.
    pub receipts: HashMap<String, usize>,
    pub muted: HashSet<String>,
    pub favourite: HashSet<String>,
    pub lifetime: Option<u64>,
    pub pinned: Vec<String>,
    pub typing: Vec<String>,
    pub reports: Vec<(String, String, Option<String>)>,
}

impl Room {
    pub fn member(&self, user: &str) -> Option<&Member> {
        self.members.iter().find(|m| m.user == user)
    }
    pub fn joined(&self, user: &str) -> bool {
        self.member(user).map(|m| m.membership == Membership::Joined).unwrap_or(false)
    }
    pub fn role(&self, user: &str) -> i32 {
        self.member(user).filter(|m| m.membership == Membership::Joined).map(|m| m.role).unwrap_or(4)
    }
    pub fn event(&self, id: &str) -> Option<&Event> {
        self.events.iter().find(|e| e.id == id)
    }
    pub fn other(&self, user: &str) -> Option<String> {
        self.members.iter().find(|m| m.user != user).map(|m| m.user.clone())
    }
}

pub struct Client {
    pub user: Option<String>,
    pub server: String,
    pub store: String,
    pub device: String,
    pub token: Option<String>,
    pub sync: i32,
}

/// Which events a timeline object shows: the room, its photos and videos, or the comments on one post.
#[derive(Clone, PartialEq, Eq)]
pub enum View {
    Room,
    Media,
    Comments(String),
}

impl View {
    pub fn shows(&self, e: &Event) -> bool {
        match self {
            View::Room => true,
            View::Media => e.content.is_media(),
            View::Comments(post) => e.reply_to.as_deref() == Some(post.as_str()),
        }
    }
}

pub struct Timeline {
    pub client: u64,
    pub room: String,
    pub view: View,
    /// The time of the oldest event loaded: the timeline shows every event since.
    pub since: u64,
}

/// What an observer watches, and what it was last told.
pub enum Watch {
    Rooms { client: u64 },
    Sync { client: u64 },
    Timeline { timeline: u64, sent: Option<Vec<(String, Vec<u8>)>> },
    Typing { client: u64 },
    OwnStatus { client: u64 },
    Encryption { client: u64 },
    VerificationRequests { client: u64, told: HashSet<u64> },
    Verification { flow: u64, side: u64 },
    LiveLocations { client: u64 },
    Feed { feed: u64 },
    IdentityChanges { client: u64, room: String },
}

pub struct Task {
    pub listener: Listener,
    pub watch: Watch,
    pub finished: bool,
    pub last: Option<Vec<u8>>,
}

/// An object handed to the bindings: each handle names one reference to it.
#[derive(Clone, Copy)]
pub enum Obj {
    Client(u64),
    Timeline(u64),
    Task(u64),
    Feed(u64),
    Verification(u64, u64),
}

#[derive(Default)]
pub struct State {
    pub users: HashMap<String, User>,
    pub rooms: Vec<Room>,
    pub media: HashMap<String, Vec<u8>>,
    pub clients: HashMap<u64, Client>,
    pub timelines: HashMap<u64, Timeline>,
    pub tasks: HashMap<u64, Task>,
    pub handles: HashMap<u64, Obj>,
    pub live: Vec<LiveShare>,
    pub flows: HashMap<u64, Flow>,
    pub feeds: HashMap<u64, Feed>,
    /// The security phrase each account set with its recovery key.
    pub recovery_phrases: HashMap<String, String>,
    /// Listener handles to free once the lock is released.
    pub released: Vec<Listener>,
    /// What was last written to each store, so that only a change is written again.
    pub saved: HashMap<String, Vec<u8>>,
}

static STATE: Mutex<Option<State>> = Mutex::new(None);

/// Listener calls (with their arguments) and frees (without), in the order they were computed,
/// and whether a thread is delivering them.
static OUTBOX: Mutex<(std::collections::VecDeque<(Listener, Option<Vec<Arg>>)>, bool)> = Mutex::new((std::collections::VecDeque::new(), false));

/// Runs one operation on the shared state, then tells every observer what changed. The
/// listeners are called after the lock is released, since they may call back in; one thread at
/// a time delivers, so each listener hears its changes in the order they were computed.
pub fn with<T>(f: impl FnOnce(&mut State) -> Res<T>) -> Res<T> {
    let result = {
        let mut guard = STATE.lock().unwrap_or_else(|e| e.into_inner());
        let state = guard.get_or_insert_with(State::default);
        state.expire_messages();
        let result = f(state);
        crate::api::persist(state);
        let calls = state.notifications();
        let mut outbox = OUTBOX.lock().unwrap_or_else(|e| e.into_inner());
        outbox.0.extend(calls.into_iter().map(|(listener, args)| (listener, Some(args))));
        outbox.0.extend(std::mem::take(&mut state.released).into_iter().map(|listener| (listener, None)));
        // A thread already delivering takes these too, in their turn.
        if std::mem::replace(&mut outbox.1, true) {
            return result;
        }
        result
    };
    loop {
        let next = {
            let mut outbox = OUTBOX.lock().unwrap_or_else(|e| e.into_inner());
            let next = outbox.0.pop_front();
            outbox.1 = next.is_some();
            next
        };
        match next {
            Some((listener, Some(args))) => listener.call(args),
            Some((listener, None)) => listener.free(),
            None => return result,
        }
    }
}

pub fn host_of(server: &str) -> String {
    let rest = server.split("://").last().unwrap_or(server);
    rest.split(['/', ':']).next().unwrap_or("").to_lowercase()
}

pub fn day_of(ms: u64) -> u64 {
    ms / 86_400_000
}

impl State {
    // -- objects and handles ------------------------------------------------------------

    pub fn handle(&mut self, obj: Obj) -> u64 {
        let handle = next_id();
        self.handles.insert(handle, obj);
        handle
    }

    /// Takes one reference: the bindings pass a fresh clone into every call.
    pub fn take(&mut self, handle: u64) -> Res<Obj> {
        self.handles.remove(&handle).ok_or(Error { tag: OTHER, message: "unknown object".into() })
    }

    pub fn clone_handle(&mut self, handle: u64) -> u64 {
        match self.handles.get(&handle).copied() {
            Some(obj) => self.handle(obj),
            None => 0,
        }
    }

    /// Frees one reference; a task stops with the last one, as cancel stops it.
    pub fn free_handle(&mut self, handle: u64) {
        if let Some(Obj::Task(id)) = self.handles.remove(&handle) {
            if !self.handles.values().any(|o| matches!(o, Obj::Task(t) if *t == id)) {
                self.cancel_task(id);
            }
        }
    }

    pub fn client(&mut self, handle: u64) -> Res<u64> {
        match self.take(handle)? {
            Obj::Client(id) => Ok(id),
            _ => err(OTHER, "not a client"),
        }
    }

    /// The signed-in account of a client, or NotLoggedIn.
    pub fn me(&self, client: u64) -> Res<String> {
        match self.clients.get(&client).and_then(|c| c.user.clone()) {
            Some(user) => Ok(user),
            None => err(NOT_LOGGED_IN, "not signed in"),
        }
    }

    pub fn user(&self, id: &str) -> Res<&User> {
        self.users.get(id).ok_or(Error { tag: OTHER, message: format!("unknown user {id}") })
    }

    pub fn user_mut(&mut self, id: &str) -> Res<&mut User> {
        self.users.get_mut(id).ok_or(Error { tag: OTHER, message: format!("unknown user {id}") })
    }

    pub fn name_of(&self, id: &str) -> Option<String> {
        self.users.get(id).map(|u| u.display_name.clone())
    }

    pub fn room(&self, id: &str) -> Res<&Room> {
        self.rooms.iter().find(|r| r.id == id).ok_or(Error { tag: OTHER, message: format!("unknown room {id}") })
    }

    pub fn room_mut(&mut self, id: &str) -> Res<&mut Room> {
        self.rooms.iter_mut().find(|r| r.id == id).ok_or(Error { tag: OTHER, message: format!("unknown room {id}") })
    }

    /// A room the user has joined; invited or foreign rooms are refused.
    pub fn joined_room(&mut self, user: &str, id: &str) -> Res<&mut Room> {
        let room = self.room_mut(id)?;
        if !room.joined(user) {
            return err(OTHER, "not a member of this room");
        }
        Ok(room)
    }

    pub fn add_task(&mut self, listener: Listener, watch: Watch) -> u64 {
        let id = next_id();
        self.tasks.insert(id, Task { listener, watch, finished: false, last: None });
        self.handle(Obj::Task(id))
    }

    pub fn cancel_task(&mut self, id: u64) {
        if let Some(task) = self.tasks.get_mut(&id) {
            if !task.finished {
                task.finished = true;
                self.released.push(task.listener);
            }
        }
    }

    pub fn store_media(&mut self, bytes: Vec<u8>, server: &str) -> Res<String> {
        if bytes.len() as u64 > MAX_UPLOAD {
            return err(FILE_TOO_LARGE, format!("the file is larger than {MAX_UPLOAD} bytes"));
        }
        let url = format!("mxc://{}/{}", host_of(server), next_id());
        self.media.insert(url.clone(), bytes);
        Ok(url)
    }

    pub fn server_of(&self, client: u64) -> String {
        self.clients.get(&client).map(|c| c.server.clone()).unwrap_or_default()
    }

    /// Appends an event to a room and returns its id. The sender has read everything up to it.
    pub fn post(&mut self, room: &str, sender: &str, content: Content, reply_to: Option<String>, mentions: Vec<String>) -> Res<String> {
        let id = format!("${}", next_id());
        let last_ts = self.room(room)?.events.last().map(|e| e.ts).unwrap_or(0);
        let room_id = room.to_string();
        let room = self.room_mut(room)?;
        let ts = now_ms().max(last_ts + 1);
        room.events.push(Event { id: id.clone(), sender: sender.to_string(), ts, content, edited: false, reactions: Vec::new(), reply_to, mentions });
        room.typing.retain(|u| u != sender);
        self.mark_read(&room_id, sender)?;
        Ok(id)
    }

    /// The user has read the whole room; others see it only while the user sends read receipts.
    pub fn mark_read(&mut self, room: &str, user: &str) -> Res<()> {
        let receipts = self.users.get(user).map(|u| u.prefs.receipts).unwrap_or(true);
        let r = self.room_mut(room)?;
        let count = r.events.len();
        r.read.insert(user.to_string(), count);
        if receipts {
            r.receipts.insert(user.to_string(), count);
        }
        Ok(())
    }

    /// Whether the viewer blocked the sender, whose events, posts and invitations they don't see.
    pub fn hidden(&self, viewer: &str, sender: &str) -> bool {
        self.users.get(viewer).map(|u| u.blocked.iter().any(|b| b == sender)).unwrap_or(false)
    }

    /// The server deletes the messages older than their room's message lifetime.
    fn expire_messages(&mut self) {
        let now = now_ms();
        for r in self.rooms.iter_mut() {
            let Some(seconds) = r.lifetime else { continue };
            let expired = |e: &Event| !e.content.is_state() && e.ts.saturating_add(seconds.saturating_mul(1000)) <= now;
            let events = &r.events;
            for n in r.read.values_mut().chain(r.receipts.values_mut()) {
                *n -= events[..(*n).min(events.len())].iter().filter(|e| expired(e)).count();
            }
            r.events.retain(|e| !expired(e));
            let events = &r.events;
            r.pinned.retain(|p| events.iter().any(|e| e.id == *p));
        }
    }

    pub fn new_room(&mut self, creator: &str, name: &str, direct: bool, invited: &[String]) -> Res<String> {
        for user in invited {
            self.user(user)?;
        }
        let id = format!("!{}:{}", next_id(), creator.split(':').nth(1).unwrap_or("localhost"));
        let mut members = vec![Member { user: creator.to_string(), membership: Membership::Joined, role: 1, inviter: None }];
        for user in invited.iter().filter(|u| u.as_str() != creator) {
            members.push(Member { user: user.clone(), membership: Membership::Invited, role: if direct { 1 } else { 3 }, inviter: Some(creator.to_string()) });
        }
        self.rooms.push(Room {
            id: id.clone(), name: name.to_string(), topic: None, avatar: None, direct, members, events: Vec::new(),
            read: HashMap::new(), receipts: HashMap::new(), muted: HashSet::new(), favourite: HashSet::new(), lifetime: None, pinned: Vec::new(),
            typing: Vec::new(), reports: Vec::new(),
        });
        self.post(&id, creator, Content::RoomCreated, None, Vec::new())?;
        let creator_name = self.name_of(creator);
        self.post(&id, creator, Content::Membership { user: creator.to_string(), name: creator_name, change: 1 }, None, Vec::new())?;
        for user in invited.iter().filter(|u| u.as_str() != creator) {
            let name = self.name_of(user);
            self.post(&id, creator, Content::Membership { user: user.clone(), name, change: 3 }, None, Vec::new())?;
        }
        Ok(id)
    }

    // -- what observers see ----------------------------------------------------------------

    /// The encoded notifications every live observer is owed since it was last told.
    fn notifications(&mut self) -> Vec<(Listener, Vec<Arg>)> {
        let ids: Vec<u64> = self.tasks.iter().filter(|(_, t)| !t.finished).map(|(id, _)| *id).collect();
        let mut calls = Vec::new();
        for id in ids {
            let (listener, update) = {
                let task = &self.tasks[&id];
                (task.listener, self.payload(&task.watch))
            };
            let Some(update) = update else { continue };
            if let Payload::Requests(flows) = &update {
                for flow in flows {
                    let side = match &self.tasks[&id].watch { Watch::VerificationRequests { client, .. } => *client, _ => continue };
                    let handle = self.handle(Obj::Verification(*flow, side));
                    if let Watch::VerificationRequests { told, .. } = &mut self.tasks.get_mut(&id).unwrap().watch {
                        told.insert(*flow);
                    }
                    calls.push((listener, vec![Arg::U64(handle)]));
                }
                continue;
            }
            let task = self.tasks.get_mut(&id).unwrap();
            match update {
                Payload::Requests(_) => {}
                Payload::Whole(args, key) => {
                    if task.last.as_ref() != Some(&key) {
                        task.last = Some(key);
                        calls.push((listener, args));
                    }
                }
                Payload::Typing(per_room) => {
                    let key = encode_vec(|w| w.seq(per_room.iter(), |w, (room, b)| { w.string(room); w.bytes(b); }));
                    let before = task.last.replace(key.clone());
                    let mut old: HashMap<String, Vec<u8>> = HashMap::new();
                    if let Some(before) = before {
                        let mut r = crate::wire::Reader::new(before);
                        for (room, b) in r.seq(|r| (r.string(), r.bytes())) {
                            old.insert(room, b);
                        }
                    }
                    for (room, bytes) in per_room {
                        let empty = encode_vec(|w| w.i32(0));
                        if old.get(&room).unwrap_or(&empty) != &bytes {
                            calls.push((listener, vec![Arg::Buf(room.as_bytes().to_vec()), Arg::Buf(bytes)]));
                        }
                    }
                }
                Payload::Items(items) => {
                    let Watch::Timeline { sent, .. } = &mut task.watch else { continue };
                    let changes = match sent.take() {
                        None => vec![reset(&items)],
                        Some(old) => diff(&old, &items),
                    };
                    *sent = Some(items);
                    if !changes.is_empty() {
                        let bytes = encode_vec(|w| w.seq(changes.iter(), |w, c| w.bytes.extend_from_slice(c)));
                        calls.push((listener, vec![Arg::Buf(bytes)]));
                    }
                }
            }
        }
        calls
    }

    fn payload(&self, watch: &Watch) -> Option<Payload> {
        match watch {
            Watch::Rooms { client } => {
                let me = self.me(*client).ok()?;
                let bytes = encode_vec(|w| self.write_rooms(w, &me));
                Some(Payload::Whole(vec![Arg::Buf(bytes.clone())], bytes))
            }
            Watch::Sync { client } => {
                let status = self.clients.get(client)?.sync;
                let bytes = encode_vec(|w| w.i32(status));
                Some(Payload::Whole(vec![Arg::Buf(bytes.clone())], bytes))
            }
            Watch::OwnStatus { client } => {
                let me = self.me(*client).ok()?;
                let status = self.users.get(&me)?.current_status();
                let bytes = encode_vec(|w| w.opt(status, |w, (text, until)| { w.string(&text); w.opt_u64(until); }));
                Some(Payload::Whole(vec![Arg::Buf(bytes.clone())], bytes))
            }
            Watch::Typing { client } => {
                let me = self.me(*client).ok()?;
                let per_room = self.rooms.iter().filter(|r| r.joined(&me)).map(|r| {
                    let typists: Vec<&String> = r.typing.iter().filter(|u| **u != me).collect();
                    (r.id.clone(), encode_vec(|w| w.seq(typists.into_iter(), |w, u| { w.string(u); w.opt_string(self.name_of(u).as_deref()); })))
                }).collect();
                Some(Payload::Typing(per_room))
            }
            Watch::Timeline { timeline, .. } => {
                let t = self.timelines.get(timeline)?;
                Some(Payload::Items(self.items(t).ok()?))
            }
            Watch::Encryption { client } => whole(crate::security::encryption_info(self, *client).ok()?),
            Watch::VerificationRequests { client, told } => {
                let flows: Vec<u64> = self.flows.iter()
                    .filter(|(id, f)| f.targets.contains(client) && f.cancelled.is_none() && f.accepted_by.is_none() && !told.contains(id))
                    .map(|(id, _)| *id).collect();
                (!flows.is_empty()).then_some(Payload::Requests(flows))
            }
            Watch::Verification { flow, side } => whole(crate::security::step(self, *flow, *side)?),
            Watch::LiveLocations { client } => whole(crate::security::live_people(self, *client).ok()?),
            Watch::Feed { feed } => whole(crate::feed::posts(self, *feed).ok()?),
            Watch::IdentityChanges { client, room } => whole(crate::security::identity_changes(self, *client, room).ok()?),
        }
    }

    // -- encodings ----------------------------------------------------------------------------

    pub fn write_rooms(&self, w: &mut Writer, me: &str) {
        let mut rooms: Vec<&Room> = self.rooms.iter().filter(|r| r.member(me).map_or(false, |m| m.membership == Membership::Joined
            || !m.inviter.as_deref().map_or(false, |by| self.hidden(me, by)))).collect();
        // Newest activity first.
        rooms.sort_by_key(|r| std::cmp::Reverse(r.events.last().map(|e| e.ts).unwrap_or(0)));
        w.seq(rooms.into_iter(), |w, r| self.write_room(w, r, me));
    }

    fn write_room(&self, w: &mut Writer, r: &Room, me: &str) {
        let invite = !r.joined(me);
        let other = if r.direct { r.other(me) } else { None };
        let name = match &other {
            Some(user) if r.name.is_empty() => self.name_of(user).unwrap_or(user.clone()),
            _ => r.name.clone(),
        };
        let avatar = match &other {
            Some(user) if r.avatar.is_none() => self.users.get(user).and_then(|u| u.avatar.clone()),
            _ => r.avatar.clone(),
        };
        let last = r.events.iter().rev().find(|e| !e.content.is_state() && !self.hidden(me, &e.sender));
        let read = r.read.get(me).copied().unwrap_or(0);
        let unread: Vec<&Event> = if invite { Vec::new() } else {
            r.events.iter().skip(read).filter(|e| e.sender != me && !e.content.is_state() && !self.hidden(me, &e.sender)).collect()
        };
        w.string(&r.id);
        w.string(&name);
        w.opt_string(avatar.as_deref());
        w.opt(last, |w, e| {
            w.string(&e.sender);
            w.opt_string(self.name_of(&e.sender).as_deref());
            w.bool(e.sender == me);
            write_message_content(w, &e.content);
            // Own messages are Read once another member has read past them.
            let position = r.events.iter().position(|x| x.id == e.id).unwrap_or(0);
            let seen = r.receipts.iter().any(|(u, n)| u != me && *n > position);
            w.opt((e.sender == me).then_some(if seen { 4 } else { 3 }), |w, d| w.i32(d));
        });
        w.opt_u64(r.events.last().map(|e| e.ts));
        w.u64(unread.len() as u64);
        w.u64(unread.iter().filter(|e| e.mentions.iter().any(|m| m == me)).count() as u64);
        w.bool(false);
        w.bool(r.direct);
        w.opt_string(other.as_deref());
        w.bool(invite);
        w.bool(r.favourite.contains(me));
        w.bool(r.muted.contains(me));
    }

    /// The events a timeline's view shows this viewer, oldest first.
    pub fn shown<'a>(&self, room: &'a Room, view: &View, me: &str) -> Vec<&'a Event> {
        room.events.iter().filter(|e| view.shows(e) && !self.hidden(me, &e.sender)).collect()
    }

    /// The items a timeline shows now, each with its id and its encoding for this viewer; a
    /// member who left or was removed is shown nothing more.
    pub fn items(&self, t: &Timeline) -> Res<Vec<(String, Vec<u8>)>> {
        let me = self.me(t.client)?;
        let room = self.room(&t.room)?;
        if !room.joined(&me) {
            return err(OTHER, "not a member of this room");
        }
        let events = self.shown(room, &t.view, &me);
        let start = events.iter().take_while(|e| e.ts < t.since).count();
        let mut items = Vec::new();
        if start == 0 {
            items.push(("start".to_string(), encode_vec(|w| { w.string("start"); w.i32(3); })));
        }
        let mut day = None;
        for e in &events[start..] {
            if day != Some(day_of(e.ts)) {
                day = Some(day_of(e.ts));
                let id = format!("day-{}", day_of(e.ts));
                let midnight = day_of(e.ts) * 86_400_000;
                items.push((id.clone(), encode_vec(|w| { w.string(&id); w.i32(1); w.u64(midnight); })));
            }
            items.push((e.id.clone(), encode_vec(|w| {
                w.string(&e.id);
                w.i32(4);
                self.write_event(w, room, e, &me);
            })));
        }
        Ok(items)
    }

    pub fn write_event(&self, w: &mut Writer, room: &Room, e: &Event, me: &str) {
        let own = e.sender == me;
        let message = !e.content.is_state() && !matches!(e.content, Content::Redacted);
        w.string(&e.id);
        w.opt_string(Some(&e.id));
        w.string(&e.sender);
        w.opt_string(self.name_of(&e.sender).as_deref());
        w.opt_string(self.users.get(&e.sender).and_then(|u| u.avatar.as_deref()));
        w.u64(e.ts);
        w.bool(own);
        w.bool(e.edited);
        write_timeline_content(w, &e.content);
        let reactions: Vec<&(String, Vec<String>)> = e.reactions.iter().filter(|(_, users)| !users.is_empty()).collect();
        w.seq(reactions.into_iter(), |w, (key, users)| {
            w.string(key);
            w.u32(users.len() as u32);
            w.bool(users.iter().any(|u| u == me));
        });
        let reply = e.reply_to.as_ref().map(|id| (id, room.event(id)));
        w.opt(reply, |w, (id, original)| {
            w.string(id);
            w.opt_string(original.map(|o| o.sender.as_str()));
            w.opt_string(original.and_then(|o| self.name_of(&o.sender)).as_deref());
            w.opt(original, |w, o| write_message_content(w, &o.content));
        });
        w.i32(2);
        w.u8(0);
        let position = room.events.iter().position(|x| x.id == e.id).unwrap_or(0);
        let readers: Vec<&String> = room.receipts.iter().filter(|(u, n)| **u != e.sender && **n > position).map(|(u, _)| u).collect();
        w.seq(readers.into_iter(), |w, u| { w.string(u); w.opt_u64(None); });
        w.bool(message);
        w.bool(own && message && matches!(e.content, Content::Text { .. }));
        w.bool((own || room.role(me) <= 2) && message);
    }
}

fn whole(bytes: Vec<u8>) -> Option<Payload> {
    Some(Payload::Whole(vec![Arg::Buf(bytes.clone())], bytes))
}

enum Payload {
    Requests(Vec<u64>),
    Whole(Vec<Arg>, Vec<u8>),
    Typing(Vec<(String, Vec<u8>)>),
    Items(Vec<(String, Vec<u8>)>),
}

pub fn write_message_content(w: &mut Writer, c: &Content) {
    match c {
        Content::Text { body } => { w.i32(1); w.string(body); }
        Content::Image { .. } => w.i32(3),
        Content::Video { .. } => w.i32(4),
        Content::Audio { .. } => w.i32(5),
        Content::File { .. } => w.i32(6),
        Content::Location { .. } | Content::LiveLocation { .. } => w.i32(7),
        _ => w.i32(12),
    }
}

pub fn write_timeline_content(w: &mut Writer, c: &Content) {
    match c {
        Content::Text { body } => { w.i32(1); w.string(body); w.opt_string(None); }
        Content::Image { caption, source, name, size } => {
            w.i32(4);
            w.opt_string(caption.as_deref());
            w.string(source);
            w.string(source);
            w.opt(None::<u32>, |w, v| w.u32(v));
            w.opt(None::<u32>, |w, v| w.u32(v));
            w.string(name);
            w.opt_u64(Some(*size));
            w.opt_string(None);
        }
        Content::Video { caption, source, thumbnail, width, height, duration, size, mime } => {
            w.i32(5);
            w.opt_string(caption.as_deref());
            w.string(source);
            w.opt_string(thumbnail.as_deref());
            w.opt(Some(*width), |w, v| w.u32(v));
            w.opt(Some(*height), |w, v| w.u32(v));
            w.opt_u64(Some(*duration));
            w.opt_u64(Some(*size));
            w.string(&format!("video.{}", match mime.rsplit('/').next().unwrap_or("") {
                "quicktime" => "mov", "x-matroska" => "mkv", "x-m4v" => "m4v", "" => "mp4", other => other,
            }));
            w.opt_string(Some(mime));
        }
        Content::Audio { source, caption, duration, waveform, voice } => {
            w.i32(6);
            w.string(caption);
            w.string(source);
            w.opt_u64(Some(*duration));
            w.seq(waveform.iter(), |w, v| w.u16(*v));
            w.bool(*voice);
        }
        Content::File { source, name, size, mime } => {
            w.i32(7);
            w.string(name);
            w.string(source);
            w.opt_u64(Some(*size));
            w.opt_string(Some(mime));
        }
        Content::Location { geo_uri, description } => { w.i32(8); w.string(geo_uri); w.opt_string(description.as_deref()); }
        Content::LiveLocation { live, geo_uri } => { w.i32(9); w.bool(*live); w.opt_string(geo_uri.as_deref()); }
        Content::Redacted => w.i32(12),
        Content::Membership { user, name, change } => { w.i32(14); w.i32(1); w.string(user); w.opt_string(name.as_deref()); w.i32(*change); }
        Content::DisplayName { user, old, new } => { w.i32(14); w.i32(2); w.string(user); w.opt_string(old.as_deref()); w.opt_string(new.as_deref()); }
        Content::RoomName(name) => { w.i32(14); w.i32(4); w.opt_string(name.as_deref()); }
        Content::RoomTopic(topic) => { w.i32(14); w.i32(5); w.opt_string(topic.as_deref()); }
        Content::RoomAvatar => { w.i32(14); w.i32(6); }
        Content::RoomCreated => { w.i32(14); w.i32(7); }
    }
}

fn reset(items: &[(String, Vec<u8>)]) -> Vec<u8> {
    encode_vec(|w| {
        w.i32(1);
        w.i32(items.len() as i32);
        for (_, bytes) in items {
            w.bytes.extend_from_slice(bytes);
        }
    })
}

/// The changes that turn the old items into the new ones: items kept in place but changed are
/// Set, the differing middle is removed and inserted, and new items at the end are pushed back.
pub fn diff(old: &[(String, Vec<u8>)], new: &[(String, Vec<u8>)]) -> Vec<Vec<u8>> {
    let mut prefix = 0;
    while prefix < old.len() && prefix < new.len() && old[prefix].0 == new[prefix].0 {
        prefix += 1;
    }
    let mut suffix = 0;
    while suffix < old.len() - prefix && suffix < new.len() - prefix
        && old[old.len() - 1 - suffix].0 == new[new.len() - 1 - suffix].0 {
        suffix += 1;
    }
    let mut changes = Vec::new();
    let set = |index: usize, bytes: &[u8]| encode_vec(|w| { w.i32(9); w.u32(index as u32); w.bytes.extend_from_slice(bytes); });
    for i in 0..prefix {
        if old[i].1 != new[i].1 {
            changes.push(set(i, &new[i].1));
        }
    }
    for _ in prefix..old.len() - suffix {
        changes.push(encode_vec(|w| { w.i32(10); w.u32(prefix as u32); }));
    }
    for (k, item) in new[prefix..new.len() - suffix].iter().enumerate() {
        let index = prefix + k;
        changes.push(if suffix == 0 {
            encode_vec(|w| { w.i32(5); w.bytes.extend_from_slice(&item.1); })
        } else {
            encode_vec(|w| { w.i32(8); w.u32(index as u32); w.bytes.extend_from_slice(&item.1); })
        });
    }
    for s in 0..suffix {
        let (o, n) = (old.len() - suffix + s, new.len() - suffix + s);
        if old[o].1 != new[n].1 {
            changes.push(set(n, &new[n].1));
        }
    }
    changes
}
